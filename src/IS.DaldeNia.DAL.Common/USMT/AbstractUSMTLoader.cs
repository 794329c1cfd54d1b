using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common.USMT
{
    /// <summary>
    /// Загрузчик обмена УСМТ: перед работой архивирует базу обмена УСМТ
    /// </summary>
    public abstract class AbstractUSMTLoader
    {
        /// <summary>
        /// Имя базы данных обмена УСМТ
        /// </summary>
        protected string usmtDatabaseName
        {
            get { return Current.UsmtDatabaseName; }
        }

        /// <summary>
        /// Папка для архивов на сервере SQL Server
        /// </summary>
        protected string backupPath;

        /// <summary>
        /// Запуск загрузчика: архивирование базы обмена УСМТ в папку сервера
        /// </summary>
        /// <param name="backupFolder">Папка для архивов на сервере SQL Server</param>
        public void Load(string backupFolder)
        {
            backupPath = backupFolder;
            BackUp();
        }

        /// <summary>
        /// Архивирование базы обмена УСМТ
        /// </summary>
        protected abstract void BackUp();
    }
}

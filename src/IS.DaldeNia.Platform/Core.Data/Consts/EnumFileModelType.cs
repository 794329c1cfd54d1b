namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    /// <summary>
    /// Хранилище файла
    /// </summary>
    public enum EnumFileModelType
    {
        /// <summary>
        /// Файловое хранилище СМЭВ сервиса
        /// </summary>
        DefaultStorage = 0,

        /// <summary>
        /// ЦХЭД
        /// </summary>
        FileChed = 1,

        /// <summary>
        /// Фотокопии
        /// </summary>
        Photocopy = 2,

        /// <summary>
        /// Обмен файлами
        /// </summary>
        FileExchange = 3
    }
}

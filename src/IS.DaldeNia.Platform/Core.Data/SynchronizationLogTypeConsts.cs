namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Типы записей журнала синхронизации (идентификаторы SynchronizationLogTypeSet)
    /// </summary>
    public static class SynchronizationLogTypeConsts
    {
        /// <summary>
        /// Системное сообщение: начало и итог передачи и приёма данных, ошибка связи с сервисом
        /// </summary>
        public const long SystemMessage = 1;

        /// <summary>
        /// Передача данных на сервер: соединение, данные таблицы сформированы и записаны на сервер
        /// </summary>
        public const long ActionUpload = 2;

        /// <summary>
        /// Приём данных с сервера: соединение при восстановлении, данные таблицы сформированы и загружены
        /// </summary>
        public const long ActionDownload = 3;

        /// <summary>
        /// Ошибка соединения с сервером при стандартной, региональной и полной синхронизации
        /// </summary>
        public const long ErrorConnectionUpload = 4;

        /// <summary>
        /// Ошибка соединения с сервером при восстановлении данных
        /// </summary>
        public const long ErrorConnectionDownload = 5;

        /// <summary>
        /// Ошибка передачи данных таблицы на сервер
        /// </summary>
        public const long ErrorActionUpload = 6;

        /// <summary>
        /// Ошибка приёма данных таблицы с сервера
        /// </summary>
        public const long ErrorActionDownload = 7;

        /// <summary>
        /// Несоответствие версий баз данных клиента и сервера
        /// </summary>
        public const long ErrorIncompatibility = 8;

        /// <summary>
        /// Пакет с данными таблицы передан на сервер
        /// </summary>
        public const long PackageUpload = 9;

        /// <summary>
        /// Пакет с данными таблицы загружен с сервера
        /// </summary>
        public const long PackageDownload = 10;

        /// <summary>
        /// Ошибка формирования или передачи пакета с данными таблицы
        /// </summary>
        public const long ErrorPackageUpload = 11;

        /// <summary>
        /// Ошибка загрузки пакета с данными таблицы
        /// </summary>
        public const long ErrorPackageDownload = 12;

        /// <summary>
        /// Передача файлов на сервер и их загрузка с сервера
        /// </summary>
        public const long FileTransfer = 13;

        /// <summary>
        /// Ошибка передачи файлов на сервер или их загрузки с сервера
        /// </summary>
        public const long ErrorFileTransfer = 14;
    }
}

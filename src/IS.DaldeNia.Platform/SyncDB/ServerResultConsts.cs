using System.Runtime.Serialization;

namespace IS.DaldeNia.Platform.SyncDB
{
    /// <summary>
    /// Результат операции сервера синхронизации
    /// </summary>
    [DataContract]
    public enum ServerResultConsts
    {
        /// <summary>
        /// Успешно
        /// </summary>
        [EnumMember]
        Success,

        /// <summary>
        /// Ошибка при записи данных
        /// </summary>
        [EnumMember]
        Error,

        /// <summary>
        /// Ошибка сервиса
        /// </summary>
        [EnumMember]
        ServiceError,

        /// <summary>
        /// Конфликт идентификаторов
        /// </summary>
        [EnumMember]
        IDConflict
    }
}

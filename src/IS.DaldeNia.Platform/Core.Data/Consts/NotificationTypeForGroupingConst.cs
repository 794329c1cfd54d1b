namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    /// <summary>
    /// Группы уведомлений
    /// </summary>
    public static class NotificationTypeForGroupingConst
    {
        /// <summary>
        /// Информационные сообщения УСМТ
        /// </summary>
        public const long USMTInformation = 1;

        /// <summary>
        /// Ответы УСМТ на запросы
        /// </summary>
        public const long USMTQuery = 2;

        /// <summary>
        /// Ответы УСМТ на запросы удаления
        /// </summary>
        public const long USMTDelete = 3;
    }
}

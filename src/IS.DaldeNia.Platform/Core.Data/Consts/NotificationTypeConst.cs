namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    /// <summary>
    /// Типы уведомлений
    /// </summary>
    public static class NotificationTypeConst
    {
        /// <summary>
        /// Информационное уведомление
        /// </summary>
        public const long NotificationInformation = 1;
    }
}

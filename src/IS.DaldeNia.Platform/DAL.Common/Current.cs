namespace IS.DaldeNia.Platform.DAL.Common
{
    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Состояние текущего сеанса работы, задаётся приложением-хостом
    /// </summary>
    public static class Current
    {
        #region Подключение к базе данных

        public static string ServerName { get; set; }

        public static string DatabaseName { get; set; }

        public static string DbAdminLogin { get; set; }

        public static string DbAdminPassword { get; set; }

        /// <summary>
        /// База данных обмена УСМТ на том же сервере
        /// </summary>
        public static string UsmtDatabaseName { get; set; }

        #endregion

        #region Пользователь

        /// <summary>
        /// Логин и пароль пользователя (база данных и сервис синхронизации)
        /// </summary>
        public static string Login { get; set; }

        public static string Password { get; set; }

        public static Inspector Inspector { get; set; }

        public static long Inspector_Id
        {
            get { return Inspector.Id; }
        }

        public static long Inspectorate_Id { get; set; }

        public static int InspectorateCode { get; set; }

        public static bool IsSA { get; set; }

        #endregion

        #region База данных

        /// <summary>
        /// Код инспекции базы данных: 0 - центральная (онлайн) база
        /// </summary>
        public static int DbInspectorateCode { get; set; }

        public static int? RegionCode { get; set; }

        public static int? DbRegionCode { get; set; }

        #endregion

        #region Синхронизация

        public static bool SyncronizeNow { get; set; }

        public static int PercentSyncronize { get; set; }

        public static long TrafficUpload { get; set; }

        public static long TrafficDownload { get; set; }

        #endregion
    }
}

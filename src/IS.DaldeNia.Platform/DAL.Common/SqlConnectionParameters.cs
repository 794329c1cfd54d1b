namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Параметры подключения к базе данных
    /// </summary>
    public class SqlConnectionParameters
    {
        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        /// <summary>
        /// Administrator login and password for the database named above.
        /// </summary>
        public string DbAdminLogin { get; set; }

        public string DbAdminPassword { get; set; }
    }
}

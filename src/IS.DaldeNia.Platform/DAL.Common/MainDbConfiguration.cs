namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Data.Entity;
    using System.Data.Entity.SqlServer;

    /// <summary>
    /// Настройка EF: поставщик SQL Server; схему базы данных создаёт развёртывание, а не EF
    /// </summary>
    public class MainDbConfiguration : DbConfiguration
    {
        public MainDbConfiguration()
        {
            SetProviderServices(SqlProviderServices.ProviderInvariantName, SqlProviderServices.Instance);
            SetDatabaseInitializer<MainContextPlatform>(null);
            SetDatabaseInitializer<IS.DaldeNia.DAL.Common.MainContext>(null);
        }
    }
}

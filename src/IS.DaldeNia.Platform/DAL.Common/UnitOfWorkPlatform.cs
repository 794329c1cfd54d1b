/*
 * Binds the base unit of work to the platform model: the SqlClient string built from the Current
 * settings, without enlisting, is wrapped in an entity connection string that names the MainModel
 * metadata resources.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Data.Entity.Core.EntityClient;

    /// <summary>
    /// Единица работы на модели платформы
    /// </summary>
    public class UnitOfWorkPlatform : UnitOfWorkBase
    {
        public UnitOfWorkPlatform()
            : base(false)
        {
        }

        protected override MainContextPlatform GetMainContext(string connectionString)
        {
            var builder = new EntityConnectionStringBuilder
            {
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = connectionString,
                Metadata = "res://*/MainModel.csdl|res://*/MainModel.ssdl|res://*/MainModel.msl"
            };
            return new MainContextPlatform(builder.ToString());
        }
    }
}

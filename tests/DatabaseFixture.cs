using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Stubs.SqlServer;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    /// <summary>
    /// SQL Server stand-in started in this process with the main database deployed from src/Database/Main.sql;
    /// Current points at it.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        private readonly SqlServerStandIn _server;
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "daldenia-tests-" + Guid.NewGuid().ToString("N"));

        public DatabaseFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = SqlServerStandIn.Start(port, _dataFolder);

            Current.ServerName = "127.0.0.1," + port;
            Current.DatabaseName = "DaldeNia";
            Current.DbAdminLogin = "sa";
            Current.DbAdminPassword = "admin";
            Current.Login = "inspector";
            Current.Password = "inspector";
            SqlServerStandIn.Deploy(UnitOfWorkBase.BuildAdminConnectionString(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Main.sql"));
            Current.UsmtDatabaseName = "DaldeNiaUSMT";
            SqlServerStandIn.Deploy(new SqlConnectionStringBuilder(UnitOfWorkBase.BuildAdminConnectionString()) { InitialCatalog = Current.UsmtDatabaseName }.ConnectionString,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "USMT.sql"));
        }

        /// <summary>
        /// A new inspectorate with one inspector, saved; the inspector becomes Current.Inspector.
        /// </summary>
        public Inspector NewInspector()
        {
            using (var uow = new UnitOfWork())
            {
                var inspector = uow.DbSet<Inspector>().Add(new Inspector
                {
                    FullName = "Иванов И. И.",
                    Inspectorate = new Inspectorate { Code = new Random().Next(1, 100000), CodeWithName = "Инспекция" }
                });
                uow.SaveChanges();
                Current.Inspector = inspector;
                Current.Inspectorate_Id = inspector.Inspectorate_Id;
                return inspector;
            }
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dataFolder, true);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}

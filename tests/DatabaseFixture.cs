/*
 * Starts a database server on a free loopback port with a fresh temp data folder, fills the shared
 * Current settings with its address and logins, and deploys the main and USMT scripts from the
 * Database folder next to the test binaries. The xUnit Database collection gives every marked test
 * class this one instance, so tests keep apart through new inspectors, unique names and distant
 * dates rather than by clearing tables. RegisterCar and NewInspector write rows after the
 * constructor has filled Current. Dispose stops the server and deletes its folder.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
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
            var port = FreePort();
            _server = SqlServerStandIn.Start(port, _dataFolder);

            Current.ServerName = "127.0.0.1," + port;
            Current.DatabaseName = "DaldeNia";
            Current.DbAdminLogin = "sa";
            Current.DbAdminPassword = "admin";
            Current.Login = "inspector";
            Current.Password = "inspector";
            // Current must be filled before this call. UsmtDatabaseName is set only after the main
            // deploy, and UsmtConnectionString reads it to swap the catalog for the second script.
            SqlServerStandIn.Deploy(UnitOfWorkBase.BuildAdminConnectionString(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Main.sql"));
            Current.UsmtDatabaseName = "DaldeNiaUSMT";
            SqlServerStandIn.Deploy(UsmtConnectionString, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "USMT.sql"));
        }

        internal static string UsmtConnectionString
        {
            get { return new SqlConnectionStringBuilder(UnitOfWorkBase.BuildAdminConnectionString()) { InitialCatalog = Current.UsmtDatabaseName }.ConnectionString; }
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port. The port is read back and the listener
        /// released so the server can bind it.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Registers a car (vwCar row) of the owner (a new one, numbered id + 500000, when personId is null) by the inspector;
        /// returns the owner's id.
        /// </summary>
        internal static long RegisterCar(long inspectorId, string owner, string plate, string vin, DateTime? date, long? personId = null, string svr = null)
        {
            using (var uow = new UnitOfWork())
            {
                // One batch. {5} is the owner id or NULL; when it is NULL, a PersonSet row is
                // inserted and its Number set to id + 500000, so id 7 gives 500007. A CarSet row
                // follows with WorkNumber 'W-' plus the VIN, then an OperationSet row, then an
                // OperationSet_CarOperation row whose Id is that operation's identity. SELECT @p
                // returns the owner id. Null date, owner and svr are passed as DBNull so they bind
                // as SQL NULL.
                return uow.ExecuteQuery<long>(
                    "DECLARE @p bigint = {5}; IF @p IS NULL BEGIN INSERT INTO PersonSet (Name) VALUES ({1}); SET @p = SCOPE_IDENTITY(); UPDATE PersonSet SET Number = @p + 500000 WHERE Id = @p; END; "
                    + "INSERT INTO CarSet (VIN, WorkNumber) VALUES ({3}, N'W-' + {3}); DECLARE @c bigint = SCOPE_IDENTITY(); "
                    + "INSERT INTO OperationSet (OperationDate, Person_Id, Inspector_Id) VALUES ({4}, @p, {0}); "
                    + "INSERT INTO OperationSet_CarOperation (Id, Car_Id, GrzSerieNumber, RegistrationDate, IssuedSvr) VALUES (SCOPE_IDENTITY(), @c, {2}, {4}, {6}); SELECT @p",
                    inspectorId, owner, plate, vin, (object)date ?? DBNull.Value, (object)personId ?? DBNull.Value, (object)svr ?? DBNull.Value).Single();
            }
        }

        /// <summary>
        /// A new inspectorate with one inspector, saved; the inspector becomes Current.Inspector.
        /// </summary>
        public Inspector NewInspector()
        {
            using (var uow = new UnitOfWork())
            {
                // The inspectorate code is drawn at random from 1 to 99999, and the inspectorate
                // is saved together with its inspector.
                var inspector = uow.DbSet<Inspector>().Add(new Inspector
                {
                    FullName = "Иванов И. И.",
                    Inspectorate = new Inspectorate { Code = new Random().Next(1, 100000), CodeWithName = "Инспекция" }
                });
                uow.SaveChanges();
                // Current is set only after SaveChanges so it carries the saved ids. Later code
                // reads it, for example Current.Inspector_Id in PhotocopyTests.Save.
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

    /// <summary>
    /// Test classes marked [Collection("Database")] share one DatabaseFixture and are not run in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}

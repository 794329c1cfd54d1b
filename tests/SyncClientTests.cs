using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Stubs.SqlServer;
using IS.DaldeNia.Stubs.SyncService;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    /// <summary>
    /// SyncClient between two inspectorate databases (DaldeNia and DaldeNiaSync2 on the SQL Server stand-in) through the sync service stand-in.
    /// </summary>
    [Collection("Database")]
    public class SyncClientTests : IDisposable
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "daldenia-sync-" + Guid.NewGuid().ToString("N"));
        private static readonly Lazy<string> Address = new Lazy<string>(() =>
        {
            var port = FreePort();
            SyncService.Start(port, Path.Combine(Folder, "service"), 2021);
            return "net.tcp://127.0.0.1:" + port + "/DaldeNiaSyncService";
        });
        private static readonly Dictionary<string, Inspector> Inspectors = new Dictionary<string, Inspector>();
        private readonly List<string> _messages = new List<string>();

        private static DatabaseFixture Fixture;

        public SyncClientTests(DatabaseFixture db)
        {
            Fixture = db;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Makes the inspectorate of database db current (deploying the database at first use) and opens its sync client.
        /// </summary>
        private static SyncClient Open(string db, string address = null, bool transferFile = false)
        {
            Use(db);
            return new SyncClient(address ?? Address.Value, transferFile, true, Path.Combine(Folder, db), false, true, true, true, false, 1, false);
        }

        private static void Use(string db)
        {
            Current.DatabaseName = db;
            if (!Inspectors.ContainsKey(db))
            {
                if (db != "DaldeNia") SqlServerStandIn.Deploy(UnitOfWorkBase.BuildAdminConnectionString(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Main.sql"));
                Inspectors[db] = Fixture.NewInspector();
            }
            Current.Inspector = Inspectors[db];
            Current.Inspectorate_Id = Current.Inspector.Inspectorate_Id;
            Current.InspectorateCode = Current.Inspector.Inspectorate.Code;
        }

        private static List<string> Log(long typeId)
        {
            using (var uow = new UnitOfWork())
            {
                return uow.DbSet<SynchronizationLog>().Where(x => x.SynchronizationLogType_Id == typeId && x.Inspectorate_Id == Current.Inspectorate_Id).Select(x => x.RecordText).ToList();
            }
        }

        private static void Execute(string sql)
        {
            using (var uow = UnitOfWork.AsAdmin())
            {
                uow.ExecuteCommand(sql);
            }
        }

        private static AutoCompleteType AutoCompleteType(long id)
        {
            using (var uow = new UnitOfWork())
            {
                return uow.DbSet<AutoCompleteType>().FirstOrDefault(x => x.Id == id);
            }
        }

        [Fact]
        public void StandartSyncronizeCarriesARowChangedInOneInspectorateToAnother()
        {
            Use("DaldeNia");
            Execute("INSERT INTO AutoCompleteTypeSet (Id, Code, Title) VALUES (9001, N'Sync9001', N'Марка')");
            using (var a = Open("DaldeNia"))
            {
                a.StandartSyncronize(new Platform.Common.Delegates.ExampleCallback(_messages.Add));
                Assert.Contains(Log(SynchronizationLogTypeConsts.ActionUpload), x => x.StartsWith("Данные на сервере успешно добавлены."));
            }
            using (var b = Open("DaldeNiaSync2"))
            {
                b.StandartSyncronize(new Platform.Common.Delegates.ExampleCallback(_messages.Add));
                using (var uow = new UnitOfWork()) File.WriteAllLines("/tmp/blog.txt", uow.DbSet<SynchronizationLog>().OrderBy(x => x.Id).Select(x => x.SynchronizationLogType_Id + " " + x.RecordText).ToList());
                Assert.Equal("Марка", AutoCompleteType(9001).Title);
            }
            File.WriteAllLines("/tmp/msgs.txt", _messages);
            Assert.All(_messages, x => Assert.StartsWith("Обмен данными был завершен корректно.", x));
            Assert.Equal(2, _messages.Count);
        }

        public void Dispose()
        {
            Current.DatabaseName = "DaldeNia";
        }
    }
}

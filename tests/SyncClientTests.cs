/*
 * Runs SyncClient between two databases through a sync service that is started in-process the
 * first time it is needed. Use switches Current to a database and its inspector; on first use it
 * deploys database B and creates an inspector there. Open calls Use and then builds a client that
 * exchanges through a folder named after the database. The helpers run admin SQL against the
 * current database, read the synchronization log of the current inspectorate, and collect callback
 * messages in _messages. The static state (Inspectors, Fixture, Current) lives for the whole run,
 * so the tests use distinct row ids, and Dispose makes A current again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Common.Delegates;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.SyncDB;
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
        private const string A = "DaldeNia", B = "DaldeNiaSync2";
        /// <summary>
        /// One temporary root per run. Each database's exchange folder, and the service's own
        /// folder, are created under it.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "daldenia-sync-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Lazy, so the service starts once, on the first read of Address.Value, on a port that
        /// DatabaseFixture.FreePort returns.
        /// </summary>
        private static readonly Lazy<string> Address = new Lazy<string>(() =>
        {
            var port = DatabaseFixture.FreePort();
            SyncService.Start(port, Path.Combine(Folder, "service"), 2021);
            return "net.tcp://127.0.0.1:" + port + "/DaldeNiaSyncService";
        });
        /// <summary>
        /// Keeps the single inspector created in each database, so every test working in that
        /// database acts as the same inspector.
        /// </summary>
        private static readonly Dictionary<string, Inspector> Inspectors = new Dictionary<string, Inspector>();
        /// <summary>
        /// Static so the static Use can call NewInspector. Each test class instance sets it again.
        /// </summary>
        private static DatabaseFixture Fixture;
        /// <summary>
        /// xUnit creates a new instance for each test, so this list counts only the current test's
        /// callback messages.
        /// </summary>
        private readonly List<string> _messages = new List<string>();

        public SyncClientTests(DatabaseFixture db)
        {
            Fixture = db;
        }

        private static SyncClient Open(string db, string address = null)
        {
            Use(db);
            // The ninth argument (false here) chooses the plain list of tables to download, as the
            // test of TablesToDownload shows.
            return new SyncClient(address ?? Address.Value, true, true, Path.Combine(Folder, db), false, true, true, true, false, 1, false);
        }

        /// <summary>
        /// Makes the inspectorate of database db current (deploying the database at first use).
        /// </summary>
        private static void Use(string db)
        {
            // Set first, because every later UnitOfWork, including the one NewInspector opens,
            // connects to the database named here.
            Current.DatabaseName = db;
            if (!Inspectors.ContainsKey(db))
            {
                // Database A comes from the fixture. Any other database is deployed from Main.sql
                // on its first use.
                if (db != A)
                {
                    // inspectorate ids are unique across the databases, as the central database hands them out
                    SqlServerStandIn.Deploy(UnitOfWorkBase.BuildAdminConnectionString(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Main.sql"));
                    // Inserting the explicit Id 1000000 under IDENTITY_INSERT moves SQL Server's
                    // identity seed past it, so the inspectorates created afterwards in this
                    // database get ids above 1000000.
                    Execute("SET IDENTITY_INSERT InspectorateSet ON; INSERT INTO InspectorateSet (Id, Code, CodeWithName) VALUES (1000000, 1, N'1'); SET IDENTITY_INSERT InspectorateSet OFF");
                }
                // Runs after DatabaseName is set, so the inspector is created in this database.
                Inspectors[db] = Fixture.NewInspector();
            }
            // Current.Inspector, Current.Inspectorate_Id and Current.InspectorateCode are reset on
            // every call, so they always follow the database passed in last.
            Current.Inspector = Inspectors[db];
            Current.Inspectorate_Id = Current.Inspector.Inspectorate_Id;
            Current.InspectorateCode = Current.Inspector.Inspectorate.Code;
        }

        /// <summary>
        /// Converts List.Add into the ExampleCallback delegate, so each message the client reports
        /// lands in _messages.
        /// </summary>
        private ExampleCallback Callback => _messages.Add;

        private static List<string> Log(long typeId)
        {
            using (var uow = new UnitOfWork())
            {
                // Ordered by Id, so Last() in the tests picks the newest matching record.
                return uow.DbSet<SynchronizationLog>().Where(x => x.SynchronizationLogType_Id == typeId && x.Inspectorate_Id == Current.Inspectorate_Id).OrderBy(x => x.Id).Select(x => x.RecordText).ToList();
            }
        }

        private static void Execute(string sql)
        {
            using (var uow = UnitOfWork.AsAdmin())
            {
                uow.ExecuteCommand(sql);
            }
        }

        private static string Query(string sql)
        {
            using (var uow = UnitOfWork.AsAdmin())
            {
                // SingleOrDefault yields null when no row matches, which Name relies on to show
                // that a row is gone.
                return uow.ExecuteQuery<string>(sql).SingleOrDefault();
            }
        }

        private static string Name(long personId) => Query("SELECT Name FROM PersonSet WHERE Id = " + personId);

        /// <summary>
        /// A fixed Id is inserted under IDENTITY_INSERT so that both databases can refer to the
        /// same row ids.
        /// </summary>
        private static void AddPerson(long id, string name) =>
            Execute("SET IDENTITY_INSERT PersonSet ON; INSERT INTO PersonSet (Id, Name) VALUES (" + id + ", N'" + name + "'); SET IDENTITY_INSERT PersonSet OFF");

        /// <summary>Standard syncs of the databases in turn.</summary>
        private void Sync(params string[] dbs)
        {
            // Each Open makes that database current, and the client is disposed before the next
            // database is synchronized.
            foreach (var db in dbs)
                using (var client = Open(db)) client.StandartSyncronize(Callback);
        }

        [Fact]
        public void OpeningASessionCreatesTheExchangeFoldersAndDisposeClosesIt()
        {
            var client = Open(A);
            Assert.True(Directory.Exists(Path.Combine(Folder, A, "OUT")));
            Assert.True(Directory.Exists(Path.Combine(Folder, A, "IN")));
            // An open session uploads LogDeleteSet and returns 1. After Dispose the same call
            // returns 0.
            Assert.Equal(1, client.UploadTable("[dbo].[LogDeleteSet]", false, Current.Inspectorate_Id, out _));
            client.Dispose();
            Assert.Equal(0, client.UploadTable("[dbo].[LogDeleteSet]", false, Current.Inspectorate_Id, out _));
        }

        [Fact]
        public void StandartSyncronizeCarriesARowChangedInOneInspectorateToAnother()
        {
            var options = new DataTable();
            options.Columns.Add("Id", typeof(long));
            options.Columns.Add("RegionOptionType_Id", typeof(long));
            options.Columns.Add("ValueData");
            options.Columns.Add("UpdateTimestamp", typeof(byte[]));
            options.Rows.Add(15001L, 150L, "Регион", null);
            // Seeds the service with region option 150 = "Регион". B also holds its own row for
            // this type, which the sync is expected to replace.
            SyncService.Seed("[dbo].[RegionOptionSet]", options);
            Use(B);
            Execute("INSERT INTO RegionOptionSet (RegionOptionType_Id, ValueData) VALUES (150, N'Своё')");
            Use(A);
            // Creates a person, a car, a certificate and three operations in A, all under the ids
            // 7301 to 7303.
            AddPerson(7301, "Петров П. П.");
            Execute("SET IDENTITY_INSERT CarSet ON; INSERT INTO CarSet (Id, VIN) VALUES (7301, N'VIN-7301'); SET IDENTITY_INSERT CarSet OFF;"
                + " SET IDENTITY_INSERT CertificateSet ON; INSERT INTO CertificateSet (Id, Person_Id, Number) VALUES (7301, 7301, N'АА 7301'); SET IDENTITY_INSERT CertificateSet OFF;"
                + " SET IDENTITY_INSERT OperationSet ON; INSERT INTO OperationSet (Id, OperationDate, Person_Id, Note) VALUES (7301, '2024-05-01', 7301, N'регистрация'),"
                + " (7302, '2024-05-02', 7301, N'нарушение'), (7303, '2024-05-03', 7301, N'осмотр'); SET IDENTITY_INSERT OperationSet OFF;"
                + " INSERT INTO OperationSet_CarOperation (Id, Car_Id, GrzSerieNumber, IssuedSvr, Psm) VALUES (7301, 7301, N'40 КА 3107', N'СМ 612345', N'RU СВ 318765');"
                + " INSERT INTO OperationSet_AdministrativeViolation (Id, Car_Id, Article) VALUES (7302, 7301, N'9.3');"
                + " INSERT INTO OperationSet_CheckupTempRegistrationCarOperation (Id, Car_Id) VALUES (7303, 7301)");
            // A uploads, then B downloads.
            Sync(A, B);
            Use(B);
            // Besides the copied rows, B's car gets SpecialDocuments built from Psm and IssuedSvr
            // in that order.
            Assert.Equal("Петров П. П.|VIN-7301|АА 7301|регистрация|40 КА 3107|RU СВ 318765 СМ 612345|9.3|7301", Query("SELECT p.Name + '|' + c.VIN + '|' + s.Number + '|' + o.Note"
                + " + '|' + r.GrzSerieNumber + '|' + c.SpecialDocuments + '|' + v.Article + '|' + CAST(t.Car_Id AS nvarchar(20))"
                + " FROM PersonSet p, CarSet c, CertificateSet s, OperationSet o, OperationSet_CarOperation r, OperationSet_AdministrativeViolation v, OperationSet_CheckupTempRegistrationCarOperation t"
                + " WHERE p.Id = 7301 AND c.Id = 7301 AND s.Id = 7301 AND o.Id = 7301 AND r.Id = 7301 AND v.Id = 7302 AND t.Id = 7303"));

            // B's change to A's car reaches A, and A does not send back the copy it received: it stays in B
            Execute("UPDATE CarSet SET Color = N'Красный' WHERE Id = 7301");
            // B uploads its change and A receives it. A's second sync then logs 0 car rows to
            // upload, and B's last sync leaves the value in place.
            Sync(B, A, A, B);
            Assert.Equal("Красный", Query("SELECT Color FROM CarSet WHERE Id = 7301"));
            Use(A);
            Assert.Equal("Красный", Query("SELECT Color FROM CarSet WHERE Id = 7301"));
            Assert.EndsWith("Количество строк для передачи: 0", Log(SynchronizationLogTypeConsts.ActionUpload).Last(x => x.StartsWith("Данные для передачи из таблицы Техника")));

            // The deletion is made in A (current after the last Sync, which ended with A) and
            // checked in B after Sync(A, B).
            Execute("DELETE FROM CertificateSet WHERE Id = 7301");
            Sync(A, B);
            Assert.Null(Query("SELECT Number FROM CertificateSet WHERE Id = 7301"));
            Sync(B); // the received deletion is not sent back
            Assert.EndsWith("Количество строк для передачи: 0", Log(SynchronizationLogTypeConsts.ActionUpload).Last(x => x.StartsWith("Данные для передачи из таблицы Удалённые записи")));

            // region options come whole from the service to both and are never uploaded
            Assert.Equal("Регион", Query("SELECT ValueData FROM RegionOptionSet WHERE RegionOptionType_Id = 150"));
            // Current is B here, so this checks B's upload log.
            Assert.DoesNotContain(Log(SynchronizationLogTypeConsts.ActionUpload), x => x.Contains("Настройки региона"));
            Use(A);
            Assert.Equal("Регион", Query("SELECT ValueData FROM RegionOptionSet WHERE RegionOptionType_Id = 150"));
            Assert.Contains("Приём данных с сервера завершен корректно.", Log(SynchronizationLogTypeConsts.SystemMessage));
            // Nine standard syncs ran in this test (2 + 4 + 2 + 1), and each one reports
            // completion once.
            Assert.Equal(9, _messages.Count(x => x.StartsWith("Обмен данными был завершен корректно.")));
        }

        [Fact]
        public void AnotherInspectoratesRowUnderTheSameIdIsAnIdConflict()
        {
            Use(A);
            AddPerson(9501, "Первый");
            Use(B);
            AddPerson(9501, "Второй");
            // A uploads its row with Id 9501 first. B's upload of its own row under the same Id is
            // then logged as a conflict in B's error log.
            Sync(A, B);
            Assert.Contains("Произошел конфликт дублирующихся ID. Запись с ID=9501 в таблице Лица([dbo].[PersonSet]). Обратитесь в службу технической поддержки.",
                Log(SynchronizationLogTypeConsts.ErrorActionUpload));
            // Current is still B, and its row ends up with A's name.
            Assert.Equal("Первый", Name(9501));
        }

        [Fact]
        public void StandartSyncronizeReportsOperationsLinkedToInactiveOperations()
        {
            // Template for a checkup row, where {0} is its own Id and {1} is the car operation it
            // refers to.
            const string checkup = " INSERT INTO OperationSet_CheckupRegisteredCarOperation (Id, OperationType_Id, Person_Id, CarOperation_Id, CheckupResult_Id, IsCheckupInOtherRegion, IsNotPayment,"
                + " CheckupTax, IsIssueAct, IsNotGetAllTax, IsNotGetGosTax, IsNotGetGosTaxAct, IsNotGetTax, IsTaxOnCategory) VALUES ({0}, 2, 1, {1}, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0)";
            // another inspectorate's archived registration (by an inspector unknown in B) arrives in B, where a checkup refers to it
            Use(A);
            Execute("SET IDENTITY_INSERT CarSet ON; INSERT INTO CarSet (Id, VIN) VALUES (8201, N'OTHER-VIN'); SET IDENTITY_INSERT CarSet OFF; SET IDENTITY_INSERT OperationSet ON;"
                + " INSERT INTO OperationSet (Id, OperationDate, Inspector_Id) VALUES (8201, '2020-01-01', 1000001); SET IDENTITY_INSERT OperationSet OFF;"
                + " INSERT INTO OperationSet_CarOperation (Id, Car_Id, IsArchive) VALUES (8201, 8201, 1)");
            // A's upload puts the archived registration on the service before B synchronizes.
            Sync(A);
            // Cleared so that only B's sync messages are counted below.
            _messages.Clear();
            Use(B);
            // The checkup is created in B before the registration it refers to has arrived there.
            Execute("SET IDENTITY_INSERT OperationSet ON; INSERT INTO OperationSet (Id, OperationDate) VALUES (8202, '2021-01-01'); SET IDENTITY_INSERT OperationSet OFF;" + string.Format(checkup, 8202, 8201));
            try
            {
                Sync(B);
                Assert.Equal("OTHER-VIN", Query("SELECT c.VIN FROM OperationSet_CarOperation r JOIN CarSet c ON c.Id = r.Car_Id WHERE r.Id = 8201 AND r.IsArchive = 1"));
                // The registration arrives as an archived row of another inspectorate, and the
                // sync gives a single message (ending in "Kb.") with no warning.
                Assert.EndsWith("Kb.", Assert.Single(_messages));

                // the archived registration is the inspectorate's; ids apart from the other database's rows, as both exchange them
                Execute("SET IDENTITY_INSERT CarSet ON; INSERT INTO CarSet (Id, VIN) VALUES (8101, N'ARCHIVE-VIN'); SET IDENTITY_INSERT CarSet OFF; SET IDENTITY_INSERT OperationSet ON;"
                    + " INSERT INTO OperationSet (Id, OperationDate, Inspector_Id) VALUES (8101, '2020-01-01', " + Current.Inspector.Id + "), (8102, '2021-01-01', NULL); SET IDENTITY_INSERT OperationSet OFF;"
                    + " INSERT INTO OperationSet_CarOperation (Id, Car_Id, IsArchive) VALUES (8101, 8101, 1);" + string.Format(checkup, 8102, 8101));
                // This time the archived registration belongs to B's own inspector, so the sync
                // ends with the warning about inactive operations.
                Sync(B);
                Assert.EndsWith("В базе появились операции, привязанные к неактивным операциям. Посмотрите реестр операций.", _messages.Last());
            }
            finally
            {
                // Current is B when this runs, so the checkups are removed from B even when an
                // assertion fails.
                Execute("DELETE FROM OperationSet_CheckupRegisteredCarOperation");
            }
        }

        [Fact]
        public void RegionAndFullSyncronizeUploadEveryRowAgain()
        {
            Use(A);
            AddPerson(9101, "Модель");
            using (var a = Open(A)) a.StandartSyncronize(Callback);
            // Counts the person upload lines already logged, so that only the lines added by the
            // two syncs below are checked.
            var rows = Log(SynchronizationLogTypeConsts.ActionUpload).Count(x => x.StartsWith("Данные для передачи из таблицы Лица"));
            using (var a = Open(A)) a.RegionSyncronize(Callback);
            using (var a = Open(A)) a.FullSyncronize(Callback);
            var counts = Log(SynchronizationLogTypeConsts.ActionUpload).Where(x => x.StartsWith("Данные для передачи из таблицы Лица")).Skip(rows).ToList();
            Assert.Equal(2, counts.Count);
            // The last word of each log line is the row count. Region and full syncs upload rows
            // again even after the standard sync has sent them.
            Assert.All(counts, x => Assert.NotEqual("0", x.Split(' ').Last()));
            Assert.Equal(2, _messages.Count(x => x.StartsWith("Синхронизация была завершена корректно.")));
        }

        // the row is lost, not deleted: no deletion is logged
        private const string LoseRow = "INSERT INTO DisableTriggersSet (disable) VALUES (1); DELETE FROM PersonSet WHERE Id = 9201; DELETE FROM DisableTriggersSet";

        [Fact]
        public void RecoverySyncronizeRestoresTheInspectoratesRowsFromTheService()
        {
            Use(A);
            AddPerson(9201, "Тип");
            using (var a = Open(A)) a.StandartSyncronize(Callback);
            Execute(LoseRow);
            // Recovery brings the lost row back from the service, and the region variant does the
            // same after the row is lost a second time.
            using (var a = Open(A)) a.RecoverySyncronize(Callback);
            Assert.Equal("Тип", Name(9201));
            Execute(LoseRow);
            using (var a = Open(A)) a.RecoveryRegionSyncronize(Callback);
            Assert.Equal("Тип", Name(9201));
            Assert.Equal(2, _messages.Count(x => x.StartsWith("Восстановление было завершено корректно.")));
        }

        [Fact]
        public void UploadAndDownloadTableCarryARowAndItsDeletion()
        {
            Use(A);
            AddPerson(9301, "Вид");
            using (var a = Open(A)) Assert.Equal(1, a.UploadTable("[dbo].[PersonSet]", false, Current.Inspectorate_Id, out _));
            // Open(B) has already switched Current, so this call and Name read from B.
            using (var b = Open(B)) Assert.Equal(1, b.DownloadTable("[dbo].[PersonSet]", false, false, Current.Inspectorate_Id, Current.InspectorateCode, out _));
            Assert.Equal("Вид", Name(9301));

            Use(A);
            Execute("DELETE FROM PersonSet WHERE Id = 9301");
            // Uploading LogDeleteSet carries the deletion, and B both removes the row and keeps
            // its own deletion record.
            using (var a = Open(A)) Assert.Equal(1, a.UploadTable("[dbo].[LogDeleteSet]", false, Current.Inspectorate_Id, out _));
            using (var b = Open(B)) Assert.Equal(1, b.DownloadTable("[dbo].[LogDeleteSet]", false, false, Current.Inspectorate_Id, Current.InspectorateCode, out _));
            Assert.Null(Name(9301));
            using (var uow = UnitOfWork.AsAdmin())
            {
                Assert.Equal(1, uow.ExecuteQuery<int>("SELECT COUNT(*) FROM LogDeleteSet WHERE RecordDeletedId = 9301").Single());
            }
        }

        [Fact]
        public void FilesGoFromOneInspectoratesOutFolderToAnothersInFolder()
        {
            // Opens B, which deploys it on first use and creates its exchange folders, before A
            // uploads.
            using (var b = Open(B)) b.DownloadFiles(Current.Inspectorate_Id);
            using (var a = Open(A))
            {
                // 600,000 bytes whose values cycle through 0 to 255.
                File.WriteAllBytes(Path.Combine(Folder, A, "OUT", "act.bin"), Enumerable.Range(0, 600000).Select(i => (byte)i).ToArray());
                a.UploadFiles(Current.Inspectorate_Id);
                // A successful upload takes the file out of A's OUT folder.
                Assert.False(File.Exists(Path.Combine(Folder, A, "OUT", "act.bin")));
                Assert.Contains("Файл act.bin успешно передан на сервер.", Log(SynchronizationLogTypeConsts.FileTransfer));
            }
            using (var b = Open(B))
            {
                b.DownloadFiles(Current.Inspectorate_Id);
                Assert.Equal(Enumerable.Range(0, 600000).Select(i => (byte)i), File.ReadAllBytes(Path.Combine(Folder, B, "IN", "act.bin")));
                using (var uow = new UnitOfWork())
                {
                    // B records the received file as not uploaded and linked to the inspectorate
                    // with Code 0.
                    Assert.Single(uow.DbSet<TransferedFile>().Where(x => x.Name == "act.bin" && !x.IsUploaded && x.Inspectorate.Code == 0));
                }
            }
        }

        [Fact]
        public void MaintenanceProceduresRunAfterReceivingRows()
        {
            Use(A);
            // Uses MAX to link the new operation to the newest car and operation ids, and sets
            // both Psm and IssuedSvr.
            Execute("INSERT INTO MarkSet (Name) VALUES (N'МТЗ'); INSERT INTO CarSet (VIN) VALUES (N'SYNC-VIN'); INSERT INTO OperationSet (OperationDate) VALUES ('2024-01-01');"
                + " INSERT INTO OperationSet_CarOperation (Id, Car_Id, Psm, IssuedSvr, IsArchive) SELECT MAX(o.Id), MAX(c.Id), N'ВЕ 123456', N'СВР 77', 0 FROM OperationSet o, CarSet c");
            using (var a = Open(A))
            {
                a.RebuildIndexes();
                a.RecalcGenerators();
                a.FillCarSetSpecialDocuments();
            }
            using (var uow = UnitOfWork.AsAdmin())
            {
                // FillCarSetSpecialDocuments writes Psm, a space, then IssuedSvr.
                Assert.Equal("ВЕ 123456 СВР 77", uow.ExecuteQuery<string>("SELECT SpecialDocuments FROM CarSet WHERE VIN = N'SYNC-VIN'").Single());
            }
        }

        [Fact]
        public void WriteLogAddsARecordOfTheGivenType()
        {
            using (var a = Open(A)) a.WriteLog("Проверка журнала", SynchronizationLogTypeConsts.SystemMessage, Current.Inspectorate_Id);
            Assert.Equal("Проверка журнала", Log(SynchronizationLogTypeConsts.SystemMessage).Last());
        }

        [Fact]
        public void TablesToDownloadAreTheViewsWhenSyncIsOptimizedAndEachOfThemDownloads()
        {
            // The same person exists in both databases. A deletes its copy and uploads the
            // deletion log, which B should apply.
            Use(B);
            AddPerson(9401, "Класс");
            Use(A);
            AddPerson(9401, "Класс");
            Execute("DELETE FROM PersonSet WHERE Id = 9401");
            using (var a = Open(A)) a.UploadTable("[dbo].[LogDeleteSet]", false, Current.Inspectorate_Id, out _);
            Use(B);
            // Built directly rather than through Open, so Current stays B. The two clients differ
            // only in the ninth argument.
            using (var plain = new SyncClient(Address.Value, false, false, Folder, false, false, true, true, false, 1, false))
            using (var optimized = new SyncClient(Address.Value, false, false, Folder, false, false, true, true, true, 1, false))
            {
                Assert.Equal(Consts.TablesToDownload, plain.TablesToDownload);
                Assert.Equal(Consts.TablesToDownloadViews, optimized.TablesToDownload);
                Assert.Contains("[dbo].[vwLogDeleteSet]", optimized.TablesToDownload);
                // Every view downloads one row, and vwLogDeleteSet brings A's deletion, so B's
                // copy of 9401 is removed.
                Assert.All(optimized.TablesToDownload, t => Assert.Equal(1, optimized.DownloadTable(t, false, false, Current.Inspectorate_Id, Current.InspectorateCode, out _)));
            }
            Assert.Null(Name(9401));
        }

        [Fact]
        public void AFailedConnectionIsWrittenToTheSyncLog()
        {
            // Nothing listens on a freshly chosen free port, so the connection fails. The failure
            // is logged under ErrorConnectionUpload, and no callback message is reported.
            using (var a = Open(A, "net.tcp://127.0.0.1:" + DatabaseFixture.FreePort() + "/DaldeNiaSyncService")) a.StandartSyncronize(Callback);
            Assert.StartsWith("Ошибка при соединении.", Log(SynchronizationLogTypeConsts.ErrorConnectionUpload).Last(x => x.StartsWith("Ошибка при")));
            Assert.Empty(_messages);
        }

        public void Dispose()
        {
            // xUnit disposes the test class after each test, so every test starts with A as the
            // current database.
            Current.DatabaseName = A;
        }
    }
}

/*
 * Tests the register DAOs against the shared test database. Each test writes rows through a DAO or
 * a DbSet inside a UnitOfWork and then reads them back, often from a second UnitOfWork so the
 * values come from the database and not from the same context. The tests do not assume empty
 * tables. They create a fresh inspector through the fixture, or use unique ids and names, and then
 * filter or look up by those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common.Administration;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    /// <summary>
    /// xUnit does not run tests of the "Database" collection in parallel with each other, and it
    /// passes them the shared DatabaseFixture through the constructor.
    /// </summary>
    [Collection("Database")]
    public class RegistersTests
    {
        /// <summary>
        /// The fixture is used only for NewInspector, which gives each test an inspector and
        /// inspectorate of its own.
        /// </summary>
        private readonly DatabaseFixture _db;

        public RegistersTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Fact]
        public void ScheduledReportRegisterListsFindsAndDeletesReports()
        {
            using (var uow = new UnitOfWork())
            {
                var reports = new ScheduledReportDAO(uow);
                // Add returns the tracked entity, whose Id is read after the SaveChanges below has
                // assigned it.
                var first = reports.Add(new ScheduledReport());
                var second = reports.Add(new ScheduledReport());
                uow.SaveChanges();

                var dao = new ScheduledReportViewDAO(uow);
                Assert.Contains(dao.GetAll(), x => x.Id == first.Id);
                // Called with a null first argument and a range from today to today, Get is
                // expected to include a report that was just created.
                Assert.Contains(dao.Get(null, DateTime.Today, DateTime.Today), x => x.Id == second.Id);
                Assert.Equal(second.Id, dao.GetById(second.Id).Id);

                // DeleteAndCommit commits on its own, while Delete only takes effect after the
                // uow.SaveChanges that follows.
                dao.DeleteAndCommit(first.Id);
                dao.Delete(second.Id);
                uow.SaveChanges();
                Assert.DoesNotContain(dao.GetAll(), x => x.Id == first.Id || x.Id == second.Id);
                // GetById throws for a missing id instead of returning null.
                Assert.Throws<InvalidOperationException>(() => dao.GetById(first.Id));
            }
        }

        [Fact]
        public void InspectorActivityIsReadForAllOrOneInspectorate()
        {
            var inspector = _db.NewInspector();
            using (var uow = new UnitOfWork())
            {
                var dao = new InspectorActivityViewDAO(uow);
                Assert.Contains(dao.GetAll(), x => x.Inspectorate_Id == inspector.Inspectorate_Id);
                // Get(id) must yield exactly one row here, and it must belong to that
                // inspectorate, so the view holds one activity row per inspectorate.
                Assert.Equal(new long?[] { inspector.Inspectorate_Id }, dao.Get(inspector.Inspectorate_Id).Select(x => x.Inspectorate_Id));
                // A null inspectorate means no filter, so Get(null) returns as many rows as
                // GetAll.
                Assert.Equal(dao.GetAll().Count, dao.Get(null).Count);
            }
        }

        [Fact]
        public void TransferedFilesAreListedByDirectionNewestFirstWithTheirInspectorate()
        {
            var inspector = _db.NewInspector();
            // Ties the dates to the inspector. For example, Id 5 gives 6 January 2032.
            var t = new DateTime(2032, 1, 1).AddDays(inspector.Id);
            using (var uow = new UnitOfWork())
            {
                var dao = new TransferedFileDAO(uow);
                dao.Add(new TransferedFile { Name = "up1.zip", TransferDate = t, IsUploaded = true, Inspectorate_Id = inspector.Inspectorate_Id });
                dao.Add(new TransferedFile { Name = "up2.zip", TransferDate = t.AddHours(1), IsUploaded = true, Inspectorate_Id = inspector.Inspectorate_Id });
                // This file has IsNew set and no IsUploaded, so it must show up only in
                // GetAllDownloaded.
                dao.Add(new TransferedFile { Name = "down.zip", TransferDate = t, IsNew = true, Inspectorate_Id = inspector.Inspectorate_Id });
                uow.SaveChanges();
            }

            // A new unit of work reads from the database, so the Inspectorate navigation used
            // below must be loaded by the DAO itself.
            using (var uow = new UnitOfWork())
            {
                var dao = new TransferedFileDAO(uow);
                var uploaded = dao.GetAllUploaded().Where(x => x.Inspectorate_Id == inspector.Inspectorate_Id).ToList();
                // Newest first: up2.zip is one hour later than up1.zip, so it comes first.
                Assert.Equal(new[] { "up2.zip", "up1.zip" }, uploaded.Select(x => x.Name));
                // Expects the fixture's inspectorate to carry CodeWithName "Инспекция".
                Assert.Equal("Инспекция", uploaded[0].Inspectorate.CodeWithName);
                Assert.Equal(new[] { "down.zip" }, dao.GetAllDownloaded().Where(x => x.Inspectorate_Id == inspector.Inspectorate_Id).Select(x => x.Name));
            }
        }

        [Fact]
        public void UpdatePackageReplacesTheStoredOneAndReportsItsVersion()
        {
            using (var uow = new UnitOfWork())
            {
                var dao = new UpdateFileDAO(uow);
                // No SaveChanges is called in this unit, yet the second unit sees the data, so
                // Save persists on its own.
                dao.Save(new UpdateFile { Version = 2105, File = new byte[] { 1, 2 } });
                dao.Save(new UpdateFile { Version = 2106, File = new byte[] { 3, 4, 5 } });
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new UpdateFileDAO(uow);
                // Version 2106 is reported as "2.1.06": the first digit, the second digit, then
                // the last two digits.
                Assert.Equal("2.1.06", dao.GetLastVersion());
                Assert.Equal(new byte[] { 3, 4, 5 }, dao.Get().File);
                // Only one row remains after two saves, so Save replaces the stored package
                // instead of adding one.
                Assert.Single(uow.DbSet<UpdateFile>().ToList());
            }
        }

        [Fact]
        public void RegisterCacheStoresPagesOfRowsAndReadsThemBackFilteredSortedAndPaged()
        {
            var inspector = _db.NewInspector();
            var type = "Cars" + inspector.Id;
            // 450 rows alternate between the "odd" and "even" logins, with request dates one
            // minute apart, so 225 rows have each login.
            var rows = Enumerable.Range(1, 450).Select(i => new ApiLog { Id = i, Login = i % 2 == 0 ? "even" : "odd", RequestDate = new DateTime(2030, 1, 1).AddMinutes(i) }).ToList();
            using (var uow = new UnitOfWork())
            {
                var dao = new RegisterRequestCacheDAO<ApiLog>(uow);
                dao.UpdateCacheByType(type, rows.Take(10).ToList());
                // The second call replaces the 10-row cache. The type is stored as three page
                // records numbered 1 to 3, and the lookup by the upper-cased type still finds
                // them.
                dao.UpdateCacheByType(type, rows);
                Assert.Equal(new[] { 1, 2, 3 }, dao.GetAllRequestsByRequestType(type.ToUpper()).Select(x => x.Number).OrderBy(x => x));

                int count;
                DateTime date;
                // The value "EVEN" still matches the lower-case "even" logins.
                var search = new Dictionary<string, SearchItem> { { "Login", new SearchItem { Value = "EVEN" } } };
                // Page 2 with the "Id:false" sort returns ids in ascending order. The even ids run
                // 2, 4, … 450, page 1 holds 2 to 80, and page 2 holds 82 to 160, which is
                // Range(41, 40) times 2.
                var page = dao.GetCarsByRequestType(type, "Id:false", search, null, 2, out count, out date);
                Assert.Equal(225, count);
                Assert.Equal(Enumerable.Range(41, 40).Select(i => i * 2L), page.Select(x => x.Id));
                // The out date is expected to fall on today, the day this test wrote the cache.
                Assert.Equal(DateTime.Today, date.Date);
                // A search on Id "144", with no sort and page 1, finds that single row.
                Assert.Equal(144L, dao.GetCarsByRequestType(type, null, new Dictionary<string, SearchItem> { { "Id", new SearchItem { Value = "144" } } }, null, 1, out count, out date).Single().Id);

                dao.UpdateCacheByTypeAndInspector(type, rows, inspector.Id, new FilterOptions { limit = 5, search = "odd" });
                // The second call for the same type and inspector replaces the first one's record,
                // together with its filter options. It leaves out row 1, so the cached page starts
                // at Id 2.
                dao.UpdateCacheByTypeAndInspector(type, rows.Skip(1).ToList(), inspector.Id, new FilterOptions { search = "even" });
                Assert.Single(dao.GetRequestByInspectorAndType(inspector.Id, type));
                FilterOptions options;
                var first = dao.GetFirstCachedPageByTypeAndInspector(type, inspector.Id, out options);
                // The first cached page holds 40 rows, with Ids 2 to 41.
                Assert.Equal(Enumerable.Range(2, 40).Select(i => (long)i), first.Select(x => x.Id));
                Assert.Equal("even", options.search);
                // For a type with no cache, the method returns an empty list and sets the options
                // to null.
                Assert.Empty(dao.GetFirstCachedPageByTypeAndInspector(type + "x", inspector.Id, out options));
                Assert.Null(options);
            }
        }

        [Fact]
        public void FileSentToTheTaxOfficeIsFoundByNameOrMessageId()
        {
            // Random name and message id, so each lookup can match only the row added here.
            var name = "NO_" + Guid.NewGuid().ToString("N") + ".xml";
            var messageId = Guid.NewGuid().ToString();
            using (var uow = new UnitOfWork())
            {
                uow.DbSet<SendFileImns>().Add(new SendFileImns { FileName = name, MessageId = messageId });
                uow.SaveChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new SendFileImnsDAO(uow);
                Assert.Equal(messageId, dao.GetByFileName(name).MessageId);
                Assert.Equal(name, dao.GetByMassageId(messageId).FileName);
            }
        }

        [Fact]
        public void MailboxShowsAMessageToSenderAndRecipientUntilEachDeletesIt()
        {
            var sender = _db.NewInspector();
            var recipient = _db.NewInspector();
            long id;
            using (var uow = new UnitOfWork())
            {
                // The message and its two files are saved first, because the recipient link needs
                // the generated message.Id.
                var message = new FileExchangeMessageDAO(uow).Add(new FileExchangeMessage { Comment = "Акты", DateSend = DateTime.Now, InspectorSender_Id = sender.Id });
                message.FileExchange.Add(new FileExchange { FileName = "a.pdf", FilePath = "store/a" });
                message.FileExchange.Add(new FileExchange { FileName = "b.pdf", FilePath = "store/b" });
                uow.SaveChanges();
                new FileExchangeMessageInspectorRecipientDAO(uow).Add(new FileExchangeMessageInspectorRecipient { FileExchangeMessage_Id = message.Id, InspectorRecipient_Id = recipient.Id });
                uow.SaveChanges();
                id = message.Id;
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new FileExchangeMessageDAO(uow);
                // The second argument is the viewing inspector. For the recipient the message
                // reads as incoming.
                var incoming = dao.GetById(id, recipient.Id);
                Assert.True(incoming.IsIncoming);
                // InspectorateRecipients shows the recipient inspectorate's CodeWithName, and
                // ListFiles joins the file names with ", " in the order they were added.
                Assert.Equal("Инспекция", incoming.InspectorateRecipients);
                Assert.Equal("a.pdf, b.pdf", incoming.ListFiles);
                Assert.False(dao.GetAll(sender.Id).Single(x => x.Id == id).IsIncoming);
                Assert.True(dao.GetAll(recipient.Id).Single(x => x.Id == id).IsIncoming);

                // Deleting a message applies only to the given participant. It disappears for the
                // recipient but stays for the sender until the sender deletes it too.
                dao.DeleteMessage(id, recipient.Id);
                Assert.DoesNotContain(dao.GetAll(recipient.Id), x => x.Id == id);
                Assert.Contains(dao.GetAll(sender.Id), x => x.Id == id);
                dao.DeleteMessage(id, sender.Id);
                Assert.DoesNotContain(dao.GetAll(sender.Id), x => x.Id == id);
            }
        }

        [Fact]
        public void TableNamesOfViewsAndEntitiesComeFromTheirSourceEntity()
        {
            using (var uow = new UnitOfWork())
            {
                // View types resolve to the table of their source entity. For example, CarView
                // maps to the OperationSet_CarOperation table.
                Assert.Equal("[dbo].[OperationSet_CarOperation]", uow.GetTableName<CarView>());
                Assert.Equal("[dbo].[ScheduledReportSet]", uow.GetTableName<ScheduledReportView>());
                Assert.Equal("[dbo].[SynchronizationLogSet]", uow.GetTableName<SynchronizationLog>());
                Assert.Equal("[dbo].[OperationSet]", uow.GetTableName<OperationView>());
            }
        }
    }
}

/*
 * Exercises the API, integration, synchronization and object-history log DAOs against the shared
 * database. Each test keeps its rows apart through a GUID-based login or service name, a new
 * inspector, or dates set years ahead and shifted by the inspector id, and asserts only over those
 * rows. Most rows are written through a DAO and UnitOfWork.SaveChanges. The object-history rows
 * are instead inserted with raw SQL on an admin connection, and the integration log goes through a
 * static method given connection parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    [Collection("Database")]
    public class LogsTests
    {
        private readonly DatabaseFixture _db;

        public LogsTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Fact]
        public void ApiLogCountsALoginsCallsPerWindowAndPagesTheFilteredJournal()
        {
            var login = "api" + Guid.NewGuid().ToString("N");
            var now = DateTime.Now;
            using (var uow = new UnitOfWork())
            {
                var dao = new ApiLogDAO(uow);
                // Requests 20 s, 30 min, 5 h and 3 days back fall into the minute, hour, day and
                // four-day windows cumulatively, which gives the counts 1, 2, 3 and 4 below. The
                // row for another login must not be counted.
                foreach (var ago in new[] { TimeSpan.FromSeconds(20), TimeSpan.FromMinutes(30), TimeSpan.FromHours(5), TimeSpan.FromDays(3) })
                {
                    dao.Add(new ApiLog { Login = login, RequestDate = now - ago });
                }
                dao.Add(new ApiLog { Login = "other", RequestDate = now });
                uow.SaveChanges();

                Assert.Equal(1, dao.GetCountPerMinute(login));
                Assert.Equal(2, dao.GetCountPerHour(login));
                Assert.Equal(3, dao.GetCountPerDay(login));
                Assert.Equal(4, dao.GetCountPerPeriod(login, now.AddDays(-4), now));

                int count;
                // The login is searched in upper case, so the Login filter has to ignore case to
                // find the four rows.
                var search = new Dictionary<string, SearchItem> { { "Login", new SearchItem { Value = login.ToUpper() } } };
                // With both paging numbers at 2 and RequestDate sorted newest first, the 20 s and
                // 30 min rows are skipped and the 5 h and 3 day rows are returned in that order.
                // count is the filtered total before paging, 4.
                var page = dao.GetAllWithPaging(null, now, 2, 2, "RequestDate:true", "Id:true", search, null, out count);
                Assert.Equal(4, count);
                // The "g" format compares only to the minute, so sub-minute differences between
                // stored and local values are ignored.
                Assert.Equal(new[] { now.AddHours(-5), now.AddDays(-3) }.Select(x => x.ToString("g")), page.Select(x => x.RequestDate.ToString("g")));
            }
        }

        [Fact]
        public void IntegrationLogIsAddedThroughItsOwnUnitOfWorkAndRegisteredByDay()
        {
            var service = "SMEV" + Guid.NewGuid().ToString("N");
            // AddLog is static and receives connection parameters rather than a unit of work. Its
            // row must already be visible to the separate unit of work opened below.
            IntegrationLogDAO.AddLog(new SqlConnectionParameters { ServerName = Current.ServerName, DatabaseName = Current.DatabaseName, DbAdminLogin = Current.DbAdminLogin, DbAdminPassword = Current.DbAdminPassword }, "Error", service, "Нет ответа");

            using (var uow = new UnitOfWork())
            {
                var dao = new IntegrationLogDAO(uow);
                // A start and end at the same moment still select the row written today, so the
                // register filters by whole day. A start date of tomorrow excludes it.
                var today = dao.GetAll(new RegisterQueryParam { StartDate = DateTime.Now, EndDate = DateTime.Now }).Single(x => x.ServiceType == service);
                Assert.Equal("Нет ответа", today.Message);
                Assert.DoesNotContain(dao.GetAll(new RegisterQueryParam { StartDate = DateTime.Now.AddDays(1) }), x => x.ServiceType == service);
            }
        }

        [Fact]
        public void IntegrationLogRegisterRefusesParametersOfAnotherType()
        {
            using (var uow = new UnitOfWork())
            {
                // The type check's failure arrives wrapped: the outer exception is a plain
                // Exception and the message is on the inner one.
                var error = Assert.Throws<Exception>(() => new IntegrationLogDAO(uow).GetAll(new BaseQueryParam()));
                Assert.Equal("param не является типом RegisterQueryParam", error.InnerException.Message);
            }
        }

        [Fact]
        public void SynchronizationLogIsReadCountedDeletedAndCleanedPerInspectorate()
        {
            var inspector = _db.NewInspector();
            // Shifting the start by the inspector id gives each run its own hours. This matters
            // because GetFromDate, GetBetweenDates and the view reads are not filtered by
            // inspectorate here.
            var start = new DateTime(2030, 1, 1).AddDays(inspector.Id);
            using (var uow = new UnitOfWork())
            {
                var dao = new SynchronizationLogDAO(uow);
                for (var i = 0; i < 4; i++)
                {
                    dao.Add(new SynchronizationLog { RecordDate = start.AddHours(i), RecordText = "record " + i, SynchronizationLogType_Id = SynchronizationLogTypeConsts.ActionUpload, Inspectorate_Id = inspector.Inspectorate_Id });
                }
                uow.SaveChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new SynchronizationLogDAO(uow);
                var view = new SynchronizationLogViewDAO(uow);
                // GetFromDate leaves out a record exactly at the start date. Record 0 at start is
                // missing and records 1 to 3 remain.
                var fromDate = dao.GetFromDate(start).Where(x => x.Inspectorate_Id == inspector.Inspectorate_Id).ToList();
                Assert.Equal(new[] { "record 1", "record 2", "record 3" }, fromDate.Select(x => x.RecordText));
                Assert.Equal(SynchronizationLogTypeConsts.ActionUpload, fromDate[0].SynchronizationLogType.Id);
                // Both ends are excluded: between start and start + 2 h only record 1 is returned.
                Assert.Equal(new[] { "record 1" }, dao.GetBetweenDates(start, start.AddHours(2)).Select(x => x.RecordText));
                // The count, unlike GetFromDate, includes the record at start, giving 4.
                Assert.Equal(4, dao.GetCountFromDate(start, inspector.Inspectorate));
                // The view matches the table's ids once limited to the first day, which drops
                // other runs' later records.
                Assert.Equal(fromDate.Select(x => x.Id), view.GetFromDate(start).Where(x => x.RecordDate < start.AddDays(1)).Select(x => x.Id));
                Assert.Equal(new[] { fromDate[0].Id }, view.GetBetweenDates(start, start.AddHours(2)).Select(x => x.Id));

                view.DeleteAndCommit(fromDate[0].Id);
                // After record 1 is deleted through the view, cleaning before start + 3 h for
                // another inspectorate id leaves the count at 3. Cleaning for this inspectorate
                // then removes records 0 and 2. Record 3, whose time equals the cutoff, remains.
                dao.CleanToDate(start.AddHours(3), new Inspectorate { Id = inspector.Inspectorate_Id + 1 });
                Assert.Equal(3, dao.GetCountFromDate(start, inspector.Inspectorate));
                dao.CleanToDate(start.AddHours(3), inspector.Inspectorate);
                Assert.Equal(new[] { "record 3" }, dao.GetFromDate(start.AddDays(-1)).Where(x => x.Inspectorate_Id == inspector.Inspectorate_Id).Select(x => x.RecordText));
            }
        }

        [Fact]
        public void ObjectHistoryReadsAllVersionsOfAnObjectAndTheLatestOfEachChild()
        {
            var inspector = _db.NewInspector();
            var t = new DateTime(2031, 5, 1);
            using (var connection = new SqlConnection(UnitOfWorkBase.BuildAdminConnectionString()))
            {
                connection.Open();
                // Object 1 gets two versions an hour apart and object 2 gets one. Ids are the
                // inspector id * 10 + 1 or 2, so inspector 4 gives 41 and 42. Inspector_Id is the
                // inspector, so the collection lookup below can find both objects.
                foreach (var row in new[] { new object[] { 1, t, "a" }, new object[] { 1, t.AddHours(1), "b" }, new object[] { 2, t, "c" } })
                {
                    var cmd = new SqlCommand("INSERT INTO UserOptionSet_Log (ObjectId, ModTime, ModInspector_Id, Inspector_Id, UserOptionType_Id, ValueData) VALUES (@o, @t, @i, @i, 5, @v)", connection);
                    cmd.Parameters.AddWithValue("@o", inspector.Id * 10 + (int)row[0]);
                    cmd.Parameters.AddWithValue("@t", row[1]);
                    cmd.Parameters.AddWithValue("@i", inspector.Id);
                    cmd.Parameters.AddWithValue("@v", row[2]);
                    cmd.ExecuteNonQuery();
                }
            }

            using (var uow = new UnitOfWork())
            {
                // Exists is false for AutoComplete and true for UserOption, whose
                // UserOptionSet_Log rows were just written.
                Assert.False(new CommonLogDAO<AutoComplete>(uow).Exists);
                var dao = new CommonLogDAO<UserOption>(uow);
                Assert.True(dao.Exists);

                // GetById returns each version of one object in time order. ObjectId comes back as
                // State.Id, and the inspector is resolved to the full entity.
                var versions = dao.GetById(inspector.Id * 10 + 1);
                Assert.Equal(new[] { "a", "b" }, versions.Select(x => x.State.ValueData));
                Assert.Equal(t.AddHours(1), versions[1].ModTime);
                Assert.Equal(inspector.Id * 10 + 1, versions[1].State.Id);
                Assert.Equal(inspector.FullName, versions[1].Inspector.FullName);

                // The lookup goes by the Inspector_Id column, named after the parent type, and
                // keeps the latest version per object: b for object 1 and c for object 2.
                var latest = dao.GetCollectionById(typeof(Inspector), inspector.Id);
                Assert.Equal(new[] { "b", "c" }, latest.Select(x => x.State.ValueData).OrderBy(x => x));
            }
        }
    }
}

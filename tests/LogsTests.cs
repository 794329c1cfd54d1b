using System;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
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
        public void SynchronizationLogIsReadFromADateAndBetweenDates()
        {
            var inspector = _db.NewInspector();
            var start = new DateTime(2030, 1, 1).AddDays(inspector.Id);
            using (var uow = new UnitOfWork())
            {
                var dao = new SynchronizationLogDAO(uow);
                for (var i = 0; i < 3; i++)
                {
                    dao.Add(new SynchronizationLog { RecordDate = start.AddHours(i), RecordText = "record " + i, SynchronizationLogType_Id = SynchronizationLogTypeConsts.ActionUpload, Inspectorate_Id = inspector.Inspectorate_Id });
                }
                uow.SaveChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new SynchronizationLogDAO(uow);
                var fromDate = dao.GetFromDate(start).Where(x => x.Inspectorate_Id == inspector.Inspectorate_Id).ToList();
                Assert.Equal(new[] { "record 1", "record 2" }, fromDate.Select(x => x.RecordText));
                Assert.Equal(SynchronizationLogTypeConsts.ActionUpload, fromDate[0].SynchronizationLogType.Id);
                Assert.Equal(new[] { "record 1" }, dao.GetBetweenDates(start, start.AddHours(2)).Select(x => x.RecordText));
            }
        }
    }
}

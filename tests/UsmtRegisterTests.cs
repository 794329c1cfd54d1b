/*
 * Database tests for the USMT register views and a person's operation list. Add inserts raw rows
 * into a named register table and returns their identity; UsmtTests also uses it to seed records
 * for delete answers. The register test seeds rows around a one-month period and checks that each
 * Inclusions DAO returns its own table's rows from the period and each Exceptions DAO the
 * exclusion rows of its type. The paging test checks the count, order, page and extra filter of
 * USMTErrorViewWebDAO.
 */
using System;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    [Collection("Database")]
    public class UsmtRegisterTests
    {
        private readonly DatabaseFixture _db;

        public UsmtRegisterTests(DatabaseFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Builds the INSERT from the table name and returns SCOPE_IDENTITY cast to bigint; a
        /// positive type also fills Type and a fixed RegistryRecord_Id of 1, as the exclusion rows
        /// use, while type 0 writes only CreateDate.
        /// </summary>
        internal static long Add(UnitOfWork uow, string table, DateTime createDate, int type = 0)
        {
            return uow.ExecuteQuery<long>("INSERT INTO " + table + (type > 0
                ? " (CreateDate, Type, RegistryRecord_Id) VALUES ({0}, {1}, 1)"
                : " (CreateDate) VALUES ({0})") + "; SELECT CAST(SCOPE_IDENTITY() AS bigint)", createDate, type).Single();
        }

        [Fact]
        public void RegistersListTheirRecordsCreatedWithinThePeriodAndExclusionsOfTheirType()
        {
            using (var uow = new UnitOfWork())
            {
                var restriction = Add(uow, "USMTCarRestrictionAboutRegistrationSet", new DateTime(2021, 6, 10));
                Add(uow, "USMTCarRestrictionAboutRegistrationSet", new DateTime(2021, 7, 1));
                var written = Add(uow, "USMTWrittenOrStealingSpecialDocumentSet", new DateTime(2021, 6, 15));
                var unavailable = Add(uow, "USMTUnavailableDocumentsSet", new DateTime(2021, 6, 30, 15, 0, 0));
                var excluded = new[] { 1, 2, 3 }.Select(t => Add(uow, "USMTExcludeDateFromTheRegistrySet", new DateTime(2021, 6, t), t)).ToArray();
                // An exclusion of type 1 from the day before the period, which must not appear in
                // any result.
                Add(uow, "USMTExcludeDateFromTheRegistrySet", new DateTime(2021, 5, 31), 1);

                // The start is at noon and the end at midnight, yet the type 1 exclusion from
                // midnight of the first day and the unavailable-document row from 15:00 on the
                // last day are both expected, so both ends are compared by whole days; the
                // restriction row from the next month is left out.
                var june = new RegisterQueryParam { StartDate = new DateTime(2021, 6, 1, 12, 0, 0), EndDate = new DateTime(2021, 6, 30) };
                Assert.Equal(new[] { restriction }, new USMTCarRestrictionAboutRegistration_Inclusions_WebDAO(uow).GetAll(june).Select(x => x.Id));
                Assert.Equal(new[] { written }, new USMTWrittenOrStealingSpecialDocument_Inclusions_WebDAO(uow).GetAll(june).Select(x => x.Id));
                Assert.Equal(new[] { unavailable }, new USMTUnavailableDocuments_Inclusions_WebDAO(uow).GetAll(june).Select(x => x.Id));
                // Exclusion type 1 belongs to the car restriction register, type 2 to written or
                // stolen documents and type 3 to unavailable documents.
                Assert.Equal(new[] { excluded[0] }, new USMTCarRestrictionAboutRegistration_Exceptions_WebDAO(uow).GetAll(june).Select(x => x.Id));
                Assert.Equal(new[] { excluded[1] }, new USMTWrittenOrStealingSpecialDocument_Exceptions_WebDAO(uow).GetAll(june).Select(x => x.Id));
                Assert.Equal(new[] { excluded[2] }, new USMTUnavailableDocuments_Exceptions_WebDAO(uow).GetAll(june).Select(x => x.Id));
            }
        }

        [Fact]
        public void PersonOperationsIncludingCheckupsArePagedInTheRequestedOrder()
        {
            var inspector = _db.NewInspector();
            using (var uow = new UnitOfWork())
            {
                var owner = DatabaseFixture.RegisterCar(inspector.Id, "Орлов О. О.", "1111 АА 25", "VIN1111", new DateTime(2023, 1, 10));
                DatabaseFixture.RegisterCar(inspector.Id, "Орлов О. О.", "2222 АА 25", "VIN2222", new DateTime(2023, 2, 10), owner);
                DatabaseFixture.RegisterCar(inspector.Id, "Орлов О. О.", "3333 АА 25", "VIN3333", new DateTime(2023, 3, 10), owner);
                DatabaseFixture.RegisterCar(inspector.Id, "Волков В. В.", "4444 АА 25", "VIN4444", new DateTime(2023, 4, 10));
                var all = uow.ExecuteQuery<long>("SELECT Id FROM OperationSet WHERE Person_Id = {0} ORDER BY OperationDate", owner).ToList();
                var checkup = uow.DbSet<CheckupRegisteredCarOperation>().Add(new CheckupRegisteredCarOperation
                {
                    OperationType_Id = 2, CheckupResult_Id = 1, Person_Id = owner, CarOperation_Id = all[0], OperationDate = new DateTime(2023, 4, 1)
                });
                uow.SaveChanges();
                all.Add(checkup.Id);

                // The person is looked up by a number equal to the id plus 500000, which is also
                // what PersonNumber reports.
                var number = owner + 500000;
                var dao = new USMTErrorViewWebDAO(uow);
                int count;
                // With OperationDate:true the four operations come newest first (checkup, third
                // car, second car, first car); page index 1 of size 1 is the second of them,
                // all[2], so pages are zero-based and true means descending.
                var page = dao.GetWithPaging(number, 1, 1, "OperationDate:true", null, out count);
                Assert.Equal(4, count);
                Assert.Equal(new[] { all[2] }, page.Select(x => x.Id));
                Assert.Equal(number, page[0].PersonNumber);

                // The filter is a SQL fragment starting with AND; it drops the first car's
                // operation, and with no sort the remaining three come back in ascending date
                // order.
                page = dao.GetWithPaging(number, 0, 10, null, " AND OperationDate >= '2023-02-01'", out count);
                Assert.Equal(3, count);
                Assert.Equal(all.Skip(1), page.Select(x => x.Id));
            }
        }
    }
}

/*
 * Checks the car search stored procedure against rows that DatabaseFixture.RegisterCar inserts
 * into the database shared by the Database collection. The Search helper fills the procedure's
 * long positional argument list with nulls, leaving only the inspectorate, plate, owner list and
 * date range, so each assertion exercises one filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    [Collection("Database")]
    public class CarSearchTests
    {
        private readonly DatabaseFixture _db;

        public CarSearchTests(DatabaseFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Every argument other than the named ones is null, 0 or false. grz, personList, from and
        /// to must sit at their positions in spSearchCar's parameter order, so adding a filter
        /// means counting positions in this call.
        /// </summary>
        private static List<CarView> Search(UnitOfWork uow, long inspectorateId, string grz = null, List<long> personList = null, DateTime? from = null, DateTime? to = null)
        {
            return uow.spSearchCar(inspectorateId, null, null, null, personList, null, null, 0, from, to, null, null, null, null, null, null,
                grz, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, null, null, null);
        }

        [Fact]
        public void SearchCarFindsRegistrationsByPlateAndByOwnersRegisteredWithinDates()
        {
            var inspector = _db.NewInspector();
            using (var uow = new UnitOfWork())
            {
                var petrov = DatabaseFixture.RegisterCar(inspector.Id, "Петров П. П.", "1234 АВ 25", "VIN0001", new DateTime(2024, 3, 10));
                DatabaseFixture.RegisterCar(inspector.Id, "Петров П. П.", "5678 АВ 25", "VIN0002", new DateTime(2025, 1, 20), petrov);
                DatabaseFixture.RegisterCar(inspector.Id, "Сидоров С. С.", "9012 ВС 25", "VIN0003", new DateTime(2024, 4, 1));

                // The partial plate "5678" matches exactly one of the three stored plates, so the
                // plate filter matches part of a value. WorkNumber is "W-" plus the VIN, as
                // RegisterCar builds it.
                var byPlate = Search(uow, inspector.Inspectorate_Id, grz: "5678").Single();
                Assert.Equal(new object[] { "VIN0002", "W-VIN0002", "Петров П. П.", "5678 АВ 25", petrov, inspector.Inspectorate.Code },
                    new object[] { byPlate.VIN, byPlate.WorkNumber, byPlate.PersonName, byPlate.GrzSerieNumber, byPlate.Person_Id, byPlate.InspectorateCode });

                // This owner has cars registered in 2024 and 2025. The 2024 range keeps only
                // VIN0001, and the owner list drops the other owner's 2024 car.
                var byOwner = Search(uow, inspector.Inspectorate_Id, personList: new List<long> { petrov }, from: new DateTime(2024, 1, 1), to: new DateTime(2024, 12, 31));
                Assert.Equal(new[] { "VIN0001" }, byOwner.Select(x => x.VIN));

                Assert.Empty(Search(uow, inspector.Inspectorate_Id, grz: "0000 ЯЯ 99"));
            }
        }
    }
}

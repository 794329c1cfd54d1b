/*
 * Tests the DAOs for auto-complete values, inspectorate options, region options and per-inspector
 * user options. Each test writes through a DAO in one UnitOfWork and usually checks the result in
 * a fresh one, so that stored rows and defaults are read from the database. An option with no
 * stored row is expected to come back as its default value, and a later write overrides it.
 */
using System;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.NSI;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    [Collection("Database")]
    public class SettingsTests
    {
        private readonly DatabaseFixture _db;

        public SettingsTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Fact]
        public void AutoCompleteKeepsUpperCasedValuesPerInspectorAndAnswersFromItsCache()
        {
            var inspector = _db.NewInspector();
            long typeId;
            using (var uow = new UnitOfWork())
            {
                // The type's Id (inspector.Id + 1000) and its Code both depend on the new
                // inspector, so repeated runs do not clash.
                typeId = uow.DbSet<AutoCompleteType>().Add(new AutoCompleteType { Id = inspector.Id + 1000, Code = "Color" + inspector.Id, Title = "Цвет" }).Id;
                uow.SaveChanges();
                var dao = new AutoCompleteDAO(uow);
                // The cache is loaded before any AddValue. Values are stored upper-cased, and
                // adding "красный" a second time in another case adds no second value.
                dao.Load(null);
                dao.AddValue(null, "красный", typeId);
                dao.AddValue(null, "КРАСНЫЙ", typeId);
                dao.AddValue(inspector.Id, "синий", typeId);
                uow.SaveChanges();
                // After Load(null), the cache lists both the common value and the inspector's
                // value, each once.
                Assert.Equal(new[] { "КРАСНЫЙ", "СИНИЙ" }, dao.GetValueByType("Color" + inspector.Id));
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new AutoCompleteDAO(uow);
                Assert.Equal(typeId, new AutoCompleteTypeDAO(uow).GetByCode("Color" + inspector.Id).Id);
                // Load with an inspector id keeps only that inspector's values, while Load(null,
                // true) keeps only the common ones, whose Inspector_Id is null.
                dao.Load(inspector.Id);
                Assert.Equal(new[] { "СИНИЙ" }, dao.GetValueByType("Color" + inspector.Id));
                dao.Load(null, true);
                Assert.Equal(new[] { "КРАСНЫЙ" }, dao.GetValueByType("Color" + inspector.Id));
                dao.TryLoad();
                Assert.True(dao.ExistsValue("СИНИЙ", typeId));
                Assert.Single(dao.GetAll(new AutoCompleteQueryParam { Type_Id = typeId, Inspector_Id = inspector.Id }));

                var red = dao.GetByType("Color" + inspector.Id).Single(x => x.Inspector_Id == null);
                // UpdateValue upper-cases the new value too, so "алый" is stored as "АЛЫЙ".
                dao.UpdateValue(red.Id, "алый");
                uow.SaveChanges();
                Assert.Equal("АЛЫЙ", dao.GetByIdFromDb(red.Id).ValueData);

                dao.Delete(red.Id);
                uow.SaveChanges();
                // After deletion, GetByIdFromDb returns null and the cache no longer lists the
                // value.
                Assert.Null(dao.GetByIdFromDb(red.Id));
                Assert.Equal(new[] { "СИНИЙ" }, dao.GetValueByType("Color" + inspector.Id));
            }
        }

        [Fact]
        public void InspectorateOptionIsTheStoredValueElseTheDefault()
        {
            var inspectorateId = _db.NewInspector().Inspectorate_Id;
            using (var uow = new UnitOfWork())
            {
                var dao = new OptionDAO(uow);
                // With no stored row, CompressImage reads as its default "False".
                Assert.Equal("False", dao.Get(inspectorateId, PlatformOptionTypeConst.CompressImage).ValueData);
                dao.Add(new Option { OptionType_Id = PlatformOptionTypeConst.CompressImage, Inspectorate_Id = inspectorateId, ValueData = "True" });
                uow.SaveChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new OptionDAO(uow);
                Assert.Equal("True", dao.Get(inspectorateId, PlatformOptionTypeConst.CompressImage).ValueData);
                // A second, fresh inspectorate still gets the default, so the stored "True"
                // applies only to its own inspectorate.
                Assert.Equal("False", dao.Get(_db.NewInspector().Inspectorate_Id, PlatformOptionTypeConst.CompressImage).ValueData);
                Assert.Contains(dao.GetAll(), x => x.Inspectorate_Id == inspectorateId && x.ValueData == "True");
            }
        }

        [Fact]
        public void RegionOptionIsTheStoredValueElseTheDefault()
        {
            using (var uow = new UnitOfWork())
            {
                IGetOption dao = new RegionOptionDAO(uow);
                // Options 64 and 212 have no stored rows here, so both give their defaults.
                Assert.Equal("RKZN35001", dao.GetOptionString(64));
                Assert.False(dao.GetOptionBoolean(212));
                // The stored "1" makes GetOptionBoolean(212) return true in the next unit of work.
                uow.DbSet<RegionOption>().Add(new RegionOption { RegionOptionType_Id = 212, ValueData = "1" });
                uow.SaveChanges();
            }

            using (var uow = new UnitOfWork())
            {
                Assert.True(((IGetOption)new RegionOptionDAO(uow)).GetOptionBoolean(212));
                Assert.Equal("1", new RegionOptionDAO(uow).Get(212).ValueData);
            }
        }

        [Fact]
        public void UserOptionsAreCreatedFromDefaultsStoredAndReadTyped()
        {
            var inspector = _db.NewInspector();
            using (var uow = new UnitOfWork())
            {
                var dao = new UserOptionDAO(uow);
                // Reading an option the inspector does not have yet creates it from its default
                // value, "20".
                Assert.Equal("20", dao.Get(inspector.Id, "PeriodSMEVGetResult").ValueData);
                Assert.Equal("20", dao.GetDefaultValueForType("PeriodSMEVGetResult"));
                dao.SetUserOption(inspector.Id, "PeriodSMEVGetResult", "30");
                // These values go to the current user. The checks below read them back by
                // inspector.Id, so the current user must be this inspector.
                dao.SetCurrentUserOption("IsSmallQRCode", "true");
                dao.SetCurrentUserOption("NextCheckupNumber", "3");
                var imns = dao.GetImnsWeb(inspector.Id);
                Assert.Equal(74, imns.UserOptionType_Id);
                uow.SaveChanges();
                // Called after SaveChanges and still visible in the next unit, so this call
                // persists on its own. It stores 7 + 1, which is read back as "8".
                dao.SetNextNumberOfActOption(7);
            }

            using (var uow = new UnitOfWork())
            {
                var dao = new UserOptionWebDAO(uow);
                // Four options are now stored for the inspector: the ones set above and the IMNS
                // web option, whose UserOptionType_Id is 74.
                Assert.Equal(4, dao.LoadForInspector(inspector.Id).Count);
                Assert.Equal("8", dao.GetCurrentUserOption("NextCheckupNumber").ValueData);
                Assert.Equal(30, dao.GetInt(inspector.Id, "PeriodSMEVGetResult"));
                Assert.True(dao.GetBool(inspector.Id, "IsSmallQRCode"));
                // Options that were never stored read as their defaults, such as "C:\" or
                // DateHelper.GtnBeginDate.
                Assert.Equal(@"C:\", dao.GetString(inspector.Id, "PathToExportImns"));
                Assert.Equal(DateHelper.GtnBeginDate, dao.GetDateTime(inspector.Id, "LastWorkingDay"));
                // GetAllForInspector returns one entry per option type, stored or default, so its
                // count equals the number of option types.
                var all = dao.GetAllForInspector(inspector.Id);
                Assert.Equal(uow.DbSet<UserOptionType>().Count(), all.Count);
                Assert.Equal("false", all.Single(x => x.UserOptionType.OptionTypeName == "SMEVIsGetAdmViolation").ValueData);
            }

            // After another inspector is created, GetImnsWeb still returns the row of the
            // inspector it was asked for.
            _db.NewInspector();
            using (var uow = new UnitOfWork())
            {
                Assert.Equal(inspector.Id, new UserOptionDAO(uow).GetImnsWeb(inspector.Id).Inspector_Id);
            }
        }

        [Fact]
        public void TypedUserOptionReadOfAnotherDataTypeIsRefused()
        {
            var inspector = _db.NewInspector();
            using (var uow = new UnitOfWork())
            {
                // Reading a boolean option as int throws a plain Exception, whose message contains
                // "должно быть int".
                var error = Assert.Throws<Exception>(() => new UserOptionWebDAO(uow).GetInt(inspector.Id, "IsSmallQRCode"));
                Assert.Contains("должно быть int", error.Message);
            }
        }
    }
}

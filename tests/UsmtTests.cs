/*
 * Exercises the USMT message exchange across two databases: Queue writes incoming messages
 * straight into the USMT database's IncomingMessage table, Sent creates the outgoing messages they
 * answer through ParentId, and USMTFunction.ReadMessagge must store news messages, apply receipts
 * and answers, raise notifications, return the ids it confirmed and leave only failed messages
 * unread. Further tests cover matching checkup and deregistration data to registered cars, marking
 * records for deletion, the information message DAO and the database backup. The Database
 * collection runs these tests one at a time on the shared DatabaseFixture, which supplies a fresh
 * inspector per test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Consts;
using IS.DaldeNia.DAL.Common.USMT;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    [Collection("Database")]
    public class UsmtTests
    {
        /// <summary>
        /// One I03 news message: vehicle data plus a message text, which becomes the stored short
        /// text.
        /// </summary>
        private const string I03 = "<Message><I03><Body><VehicleInformation><NUM_DOC_REGIONAL>77-0001</NUM_DOC_REGIONAL><VIN>XTA21099</VIN>"
            + "<CERTIFICATE_SERIES>ВА</CERTIFICATE_SERIES><CERTIFICATE_NUMBER>123456</CERTIFICATE_NUMBER><CERTIFICATE_DATE>2020-03-04</CERTIFICATE_DATE>"
            + "</VehicleInformation><MESSAGE_TEXT>Техника в розыске</MESSAGE_TEXT></Body></I03></Message>";

        /// <summary>
        /// An I01 news message reporting a failed technical inspection for XTD-I01, whose
        /// certificate series and number match the car the main test registers for that VIN.
        /// </summary>
        private const string I01 = "<Message><I01><Body><TechnicalInspectionInformation><IS_PASSED_TECHNICAL_INSPECTION>false</IS_PASSED_TECHNICAL_INSPECTION>"
            + "<INSPECTION_DATE>2024-02-03</INSPECTION_DATE><INSPECTION_AGENCY>Гостехнадзор области</INSPECTION_AGENCY><INSPECTION_CERTIFICATE_SERIES>ТО</INSPECTION_CERTIFICATE_SERIES>"
            + "<INSPECTION_CERTIFICATE_NUMBER>XTD-I01</INSPECTION_CERTIFICATE_NUMBER></TechnicalInspectionInformation><VehicleInformation><VIN>XTD-I01</VIN>"
            + "<CERTIFICATE_SERIES>ВС</CERTIFICATE_SERIES><CERTIFICATE_NUMBER>100001</CERTIFICATE_NUMBER><CERTIFICATE_DATE>2019-01-01</CERTIFICATE_DATE></VehicleInformation></Body></I01></Message>";

        /// <summary>
        /// An I02 message with two bodies: the first carries new registration data with region code
        /// 50 for XTD-I02, a registered car; the second names a VIN that no car has, so it must be
        /// stored unlinked.
        /// </summary>
        private const string I02 = "<Message><I02><Body><VehicleInformation><NUM_DOC_REGIONAL>77-0400</NUM_DOC_REGIONAL><VIN>XTD-I02</VIN>"
            + "<CERTIFICATE_SERIES>ВС</CERTIFICATE_SERIES><CERTIFICATE_NUMBER>100002</CERTIFICATE_NUMBER><CERTIFICATE_DATE>2019-01-01</CERTIFICATE_DATE></VehicleInformation>"
            + "<NewRegistrationInformation><REGISTRATION_REGION_CODE>50</REGISTRATION_REGION_CODE><REGISTRATION_DATE>2024-03-01</REGISTRATION_DATE>"
            + "<CERTIFICATE_SERIES>ВК</CERTIFICATE_SERIES><CERTIFICATE_NUMBER>777</CERTIFICATE_NUMBER><CERTIFICATE_DATE>2024-03-01</CERTIFICATE_DATE></NewRegistrationInformation></Body>"
            + "<Body><VehicleInformation><VIN>XTD-I02-NONE</VIN><CERTIFICATE_SERIES>ВС</CERTIFICATE_SERIES><CERTIFICATE_NUMBER>999999</CERTIFICATE_NUMBER><CERTIFICATE_DATE>2019-01-01</CERTIFICATE_DATE></VehicleInformation></Body></I02></Message>";

        private readonly DatabaseFixture _db;

        public UsmtTests(DatabaseFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Inserts a row into the USMT queue with a new MessageId and returns that id; kind goes to
        /// MessageType, where the tests use 0 for news, 2 for receipts, 3 for answers and 4 for
        /// delete answers, and IsRead is left to the table default, which the later unread check
        /// needs to be 0.
        /// </summary>
        private static Guid Queue(Guid? parentId, string eventType, string content, int kind)
        {
            var id = Guid.NewGuid();
            using (var c = new SqlConnection(DatabaseFixture.UsmtConnectionString))
            using (var cmd = new SqlCommand("INSERT INTO dbo.IncomingMessage (MessageId, ParentId, EventType, Content, MessageType, ProcessedOn) VALUES (@m, @p, @e, @c, @k, @d)", c))
            {
                cmd.Parameters.AddWithValue("@m", id);
                // A null parent has to be sent as DBNull.Value, because a parameter whose value is
                // null is treated as not supplied.
                cmd.Parameters.AddWithValue("@p", (object)parentId ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@e", eventType);
                cmd.Parameters.AddWithValue("@c", content);
                cmd.Parameters.AddWithValue("@k", kind);
                cmd.Parameters.AddWithValue("@d", new DateTime(2024, 5, 6));
                c.Open();
                cmd.ExecuteNonQuery();
            }
            return id;
        }

        /// <summary>
        /// Saves an outgoing message for the inspector and the inspector's inspectorate with a
        /// fresh ParentId, which incoming receipts and answers reference; the optional arguments
        /// set PguId, the deletion record, the event type and the object the message concerns.
        /// </summary>
        private static USMTInformationMessage Sent(Inspector inspector, string pguId = null, long? deletedRecordId = null, long? eventType = null, long? objectId = null)
        {
            using (var uow = new UnitOfWorkPlatform())
            {
                var m = new USMTInformationMessageDAO(uow).Create();
                m.CreatedOn = DateTime.Now;
                m.Inspectorate_Id = inspector.Inspectorate_Id;
                m.Inspector_Id = inspector.Id;
                m.ParentId = Guid.NewGuid();
                m.PguId = pguId;
                m.USMTDeletedRecords_Id = deletedRecordId;
                m.EventType_Id = eventType;
                m.USMTObject_Id = objectId;
                uow.SaveChanges();
                return m;
            }
        }

        [Fact]
        public void ReadMessaggeStoresNewsAppliesReceiptsAndAnswersNotifiesAndConfirmsTheGoodOnes()
        {
            var inspector = _db.NewInspector();
            // Only this message has a PguId, so it alone must come back in withPguId once its
            // receipt is applied.
            var accepted = Sent(inspector, "PGU-1");
            var delivered = Sent(inspector);
            var queried = Sent(inspector);
            long recordId;
            using (var uow = new UnitOfWorkPlatform())
            {
                recordId = new USMTDeletedRecordsDAO(uow).AddRecord("77-0002", null, 77, DateTime.Now, "Ошибка ввода", "CarSet").Id;
            }
            // Tied to a deletion record so that its delete answer updates that record's status.
            var deleted = Sent(inspector, null, recordId);
            var final = Sent(inspector);
            var unassigned = Sent(inspector);
            using (var uow = new UnitOfWorkPlatform())
            {
                // Already holds a final R07 result, which the later receipt must not overwrite.
                uow.ExecuteCommand("UPDATE USMTInformationMessageSet SET ResultEventType = N'R07', ResultText = N'Снято с учёта' WHERE Id = {0}", final.Id);
                // Without an inspector the answer is still applied, but no notification for this
                // test's inspector can come of it.
                uow.ExecuteCommand("UPDATE USMTInformationMessageSet SET Inspector_Id = NULL WHERE Id = {0}", unassigned.Id);
            }

            // Cars whose VIN and series/number match the I01 and I02 bodies, so those bodies each
            // find a car.
            NewCar(inspector, "XTD-I01", "ВС 100001");
            NewCar(inspector, "XTD-I02", "ВС 100002");
            var news01 = Queue(null, "I01", I01, 0);
            var news02 = Queue(null, "I02", I02, 0);
            var news = Queue(null, "I03", I03, 0);
            var receipt1 = Queue(accepted.ParentId, "AK1", "<Receipt><Status>Обработано успешно</Status></Receipt>", 2);
            var receipt2 = Queue(delivered.ParentId, "AK1", "<Receipt><Status>Доставлено</Status></Receipt>", 2);
            var answer = Queue(queried.ParentId, "R01", "<Response><Status>Найдено</Status><VIN>XTA21099</VIN></Response>", 3);
            var deleteAnswer = Queue(deleted.ParentId, "R05", "<DeleteResponse><Status>Удалено</Status></DeleteResponse>", 4);
            var finalReceipt = Queue(final.ParentId, "AK1", "<Receipt><Status>Обработано успешно</Status></Receipt>", 2);
            var unassignedAnswer = Queue(unassigned.ParentId, "R02", "<Response><Status>Не найдено</Status></Response>", 3);
            // A receipt whose ParentId matches no sent message; it must still be confirmed.
            var orphanReceipt = Queue(Guid.NewGuid(), "AK1", "<Receipt><Status>Доставлено</Status></Receipt>", 2);

            List<USMTInformationMessage> withPguId;
            var confirmed = new USMTFunction().ReadMessagge(out withPguId);
            // Every queued message is confirmed, the orphan receipt included; the order is not
            // asserted.
            Assert.Equal(new[] { news01, news02, news, receipt1, receipt2, answer, deleteAnswer, finalReceipt, unassignedAnswer, orphanReceipt }.OrderBy(x => x), confirmed.OrderBy(x => x));
            Assert.Equal("PGU-1", withPguId.Single().PguId);

            using (var uow = new UnitOfWorkPlatform())
            {
                var messages = uow.DbSet<USMTInformationMessage>();
                var i01 = messages.Single(x => x.MessageId == news01);
                Assert.Equal(8, i01.EventType_Id);
                // The I01 body matched a registered car, so its checkup record is marked as having
                // an operation, and the failed inspection gives that operation the OtherTrouble
                // result.
                Assert.True(uow.DbSet<USMTCheckupOperationCar>().Single(x => x.Id == i01.USMTObject_Id).HasOperation);
                // Inspection fields appear as tab-indented lines, with the date in day.month.year
                // form.
                Assert.Contains("\tПрошла технический осмотр: Нет" + Environment.NewLine + "\tДата технического осмотра: 03.02.2024", i01.ResultText);
                Assert.Contains("\t\tСерия: ВС", i01.ResultShortText);
                Assert.Equal(CheckupResultConsts.OtherTrouble, uow.DbSet<CheckupRegisteredCarOperation>().Single(x => x.USMTCheckupOperationCar_Id == i01.USMTObject_Id).CheckupResult_Id);
                var i02 = messages.Single(x => x.MessageId == news02);
                Assert.Equal(9, i02.EventType_Id);
                Assert.Contains("Номер заголовка документа региональный: 77-0400", i02.ResultText);
                var notice = uow.DbSet<USMTCarDeregistrationOperation>().Single(x => x.VIN == "XTD-I02");
                Assert.Equal("50", notice.RegistrationRegionCode);
                Assert.Equal("ВК", notice.CertificateSeriesNew);
                Assert.NotNull(notice.Car_Id);
                Assert.Equal(USMTCarFoundTextConst.FoundVinAndSvr, notice.Note);
                // The message's object id points to the second, unmatched body, the last one
                // processed; the matched notice is found by its VIN instead.
                var unknown = uow.DbSet<USMTCarDeregistrationOperation>().Single(x => x.Id == i02.USMTObject_Id);
                Assert.Equal("XTD-I02-NONE", unknown.VIN);
                Assert.Null(unknown.Car_Id);
                Assert.Null(unknown.Note);
                var stored = messages.Single(x => x.MessageId == news);
                Assert.Equal(10, stored.EventType_Id);
                Assert.Equal("Техника в розыске", stored.ResultShortText);
                Assert.Contains("VIN: XTA21099", stored.ResultText);
                // A receipt's status text is copied into the ResultText of the message it answers.
                Assert.Equal("Обработано успешно", messages.Single(x => x.Id == accepted.Id).ResultText);
                Assert.Equal("Доставлено", messages.Single(x => x.Id == delivered.Id).ResultText);
                Assert.Equal("Снято с учёта", messages.Single(x => x.Id == final.Id).ResultText);
                Assert.Equal("R02", messages.Single(x => x.Id == unassigned.Id).ResultEventType);
                var answered = messages.Single(x => x.Id == queried.Id);
                // An answer replaces the sent message's MessageId with its own and sets the result
                // type and text from the response.
                Assert.Equal(answer, answered.MessageId);
                Assert.Equal("R01", answered.ResultEventType);
                Assert.Contains("VIN: XTA21099", answered.ResultText);
                // Status 2 is what a successful delete answer sets on the deletion record.
                Assert.Equal(2, uow.DbSet<USMTDeletedRecords>().Single(x => x.Id == recordId).Status);
                var notes = uow.DbSet<Notification>().Where(x => x.Inspector_Id == inspector.Id).Select(x => x.Text).ToList();
                Assert.Contains(notes, x => x.StartsWith("Пришел ответ из МСХ на сообщение с номером: " + queried.ParentId));
                Assert.Contains(notes, x => x.StartsWith("Пришел ответ из МСХ на запрос удаления с номером: " + deleted.ParentId));
                // The summary notification counts the three news messages I01, I02 and I03;
                // receipts and answers are not part of that count.
                Assert.Contains("Пришло 3 информационных сообщений из УСМТ ", notes);
            }

            // Truncated XML that cannot be parsed, queued together with a valid message.
            var broken = Queue(null, "I01", "<Message><I01>", 0);
            var good = Queue(null, "I03", I03, 0);
            // The failure surfaces as an ApplicationException naming the broken message, while the
            // good message is still processed and marked read.
            var error = Assert.Throws<ApplicationException>(() => new USMTFunction().ReadMessagge(out withPguId));
            Assert.Contains(broken.ToString(), error.Message);
            using (var uow = new UnitOfWorkPlatform())
            {
                Assert.NotNull(new USMTInformationMessageDAO(uow).GetByMessageId(good).ResultText);
            }
            using (var c = new SqlConnection(DatabaseFixture.UsmtConnectionString))
            using (var cmd = new SqlCommand("SELECT MessageId FROM dbo.IncomingMessage WHERE IsRead = 0", c))
            {
                c.Open();
                var unread = new List<Guid>();
                using (var reader = cmd.ExecuteReader()) while (reader.Read()) unread.Add(reader.GetGuid(0));
                // Only the failed message stays unread, so it remains in the queue for the next
                // read.
                Assert.Equal(new[] { broken }, unread);
            }
        }

        [Fact]
        public void DeleteAnswersForRegisterRecordsSetTheirStatusAndTextAndAreConfirmed()
        {
            var inspector = _db.NewInspector();
            using (var c = new SqlConnection(DatabaseFixture.UsmtConnectionString))
            {
                c.Open();
                new SqlCommand("UPDATE dbo.IncomingMessage SET IsRead = 1", c).ExecuteNonQuery(); // the queue-reading test leaves a broken message
            }
            // One record in each register table; the index selects both the table and the event
            // type 19 + i sent with its delete request.
            var tables = new[] { "USMTCarRestrictionAboutRegistrationSet", "USMTWrittenOrStealingSpecialDocumentSet", "USMTUnavailableDocumentsSet", "USMTExcludeDateFromTheRegistrySet" };
            var records = new long[4];
            var answers = new Guid[4];
            for (var i = 0; i < 4; i++)
            {
                using (var uow = new UnitOfWork())
                {
                    // i / 3 is 0 for the first three tables and 1 for the exclusion table, so only
                    // that row gets a Type.
                    records[i] = UsmtRegisterTests.Add(uow, tables[i], DateTime.Now, i / 3);
                }
                // Event types 19 to 22 pair with the four tables in order; the first three answers
                // report success and the fourth carries an Error element.
                answers[i] = Queue(Sent(inspector, null, null, 19 + i, records[i]).ParentId, "R05",
                    i < 3 ? "<DeleteResponse><Status>Удалено</Status></DeleteResponse>" : "<DeleteResponse><Error>Запись не найдена</Error></DeleteResponse>", 4);
            }

            List<USMTInformationMessage> withPguId;
            Assert.Equal(answers.OrderBy(x => x), new USMTFunction().ReadMessagge(out withPguId).OrderBy(x => x));
            // A second read returns nothing because the first read marked every answer as read.
            Assert.Empty(new USMTFunction().ReadMessagge(out withPguId));
            using (var uow = new UnitOfWork())
            {
                var stored = tables.Select((t, i) => uow.ExecuteQuery<string>("SELECT CAST(Status AS nvarchar(10)) + N' ' + ResultText FROM " + t + " WHERE Id = {0}", records[i]).Single());
                // Successful answers set status 2 and the response status as text; the error
                // answer sets status 3 and a heading line followed by a tab-indented error line.
                Assert.Equal(new[] { "2 Удалено", "2 Удалено", "2 Удалено", "3 Ошибка" + Environment.NewLine + "\tОшибка: Запись не найдена" }, stored);
            }
        }

        /// <summary>
        /// A registered car (vwCar row) of the inspector's inspectorate.
        /// </summary>
        private static void NewCar(Inspector inspector, string vin, string svr)
        {
            // The last argument is the certificate series and number joined by a space, e.g. ВС
            // 100001 for the I01 body's series ВС and number 100001; no date or existing owner id
            // is given.
            DatabaseFixture.RegisterCar(inspector.Id, "ООО Агро", "77 КА 1234", vin, null, null, svr);
        }

        /// <summary>
        /// Checkup data for a VIN with the fixed certificate ВА 654321, a passed inspection and the
        /// VIN reused as the inspection certificate number, so checkups for different VINs differ.
        /// </summary>
        private static USMTCheckupOperationCar Checkup(string vin)
        {
            return new USMTCheckupOperationCar
            {
                VIN = vin, CertificateSeries = "ВА", CertificateNumber = "654321", InspectionDate = new DateTime(2024, 4, 1), IsPassedTechnicalInspection = true,
                InspectionCertificateSeries = "ТО", InspectionCertificateNumber = vin, InspectionActNumber = "15"
            };
        }

        [Fact]
        public void CheckupInAnotherRegionCreatesALinkedOperationOnlyForASingleCar()
        {
            var inspector = _db.NewInspector();
            NewCar(inspector, "XTA-ONE", "ВА 654321");
            // XTA-TWO is registered twice with the same certificate, so its checkup matches more
            // than one car.
            NewCar(inspector, "XTA-TWO", "ВА 654321");
            NewCar(inspector, "XTA-TWO", "ВА 654321");
            var logic = new USMTQueryInfoForOperation();

            var usmtId = logic.CreateCheckupOperation(Checkup("XTA-ONE"));
            // Creating the same checkup again returns the existing record instead of a new one.
            Assert.Equal(usmtId, logic.CreateCheckupOperation(Checkup("XTA-ONE")));
            var twoId = logic.CreateCheckupOperation(Checkup("XTA-TWO"));
            var none = Checkup("XTA-NONE");
            // A certificate number that no car has, so nothing is found.
            none.CertificateNumber = "000000";
            var noneId = logic.CreateCheckupOperation(none);

            using (var uow = new UnitOfWorkPlatform())
            {
                var carOperationId = uow.ExecuteQuery<long>("SELECT co.Id FROM OperationSet_CarOperation co JOIN CarSet c ON c.Id = co.Car_Id WHERE c.VIN = N'XTA-ONE'").Single();
                var operation = logic.FindCheckupOperation(uow, Checkup("XTA-ONE"));
                Assert.Equal(usmtId, operation.USMTCheckupOperationCar_Id);
                Assert.Equal(carOperationId, operation.CarOperation_Id);
                Assert.Equal(inspector.Id, operation.Inspector.Id);
                Assert.Equal(CheckupResultConsts.Passed, operation.CheckupResult.Id);
                // The next checkup date is one year after the inspection date, and the act number
                // comes from InspectionActNumber.
                Assert.Equal(new DateTime(2025, 4, 1), operation.NextCheckupDate);
                Assert.Equal("15", operation.NumberOfAct);
                Assert.StartsWith("Из ФГИС УСМТ пришло с пустой датой", operation.Note);
                // The car operation has a single linked checkup despite the repeated create.
                Assert.Single(uow.DbSet<CheckupRegisteredCarOperation>().Where(x => x.CarOperation_Id == carOperationId));
                var records = uow.DbSet<USMTCheckupOperationCar>();
                var found = records.Single(x => x.Id == usmtId);
                Assert.True(found.HasOperation);
                // The matched record takes the inspectorate of the inspector who registered the
                // car.
                Assert.Equal(inspector.Inspectorate_Id, found.Inspectorate_Id);
                Assert.Equal(USMTCarFoundTextConst.FoundVinAndSvr, found.Note);
                Assert.Equal(USMTCarFoundTextConst.FoundMoreThanOne, records.Single(x => x.Id == twoId).Note);
                Assert.Null(records.Single(x => x.Id == noneId).Note);
                Assert.False(records.Single(x => x.Id == noneId).HasOperation);
                // With more than one matching car no operation is created, and an unmatched
                // checkup gets neither a note nor an operation.
                Assert.Null(logic.FindCheckupOperation(uow, Checkup("XTA-TWO")));
            }
        }

        [Fact]
        public void DeregistrationNoticeLinksTheActiveCarAndNotifiesItsInspectorate()
        {
            var inspector = _db.NewInspector();
            NewCar(inspector, "XTB-ONE", "ВБ 111222");
            var notice = new USMTCarDeregistrationOperation { VIN = "XTB-ONE", CertificateSeries = "ВБ", CertificateNumber = "111222", NumDocRegional = "77-0300" };
            var unknown = new USMTCarDeregistrationOperation { VIN = "XTB-NONE", CertificateSeries = "ВБ", CertificateNumber = "000000" };

            // FindCarForDeregistration saves the notice itself, which gives it the Id read below,
            // and links the car when VIN and series/number match.
            new USMTQueryInfoForOperation().FindCarForDeregistration(notice);
            new USMTQueryInfoForOperation().FindCarForDeregistration(unknown);

            using (var uow = new UnitOfWorkPlatform())
            {
                var stored = uow.DbSet<USMTCarDeregistrationOperation>().Single(x => x.Id == notice.Id);
                Assert.Equal(USMTCarFoundTextConst.FoundVinAndSvr, stored.Note);
                Assert.NotNull(stored.Car_Id);
                Assert.Null(uow.DbSet<USMTCarDeregistrationOperation>().Single(x => x.Id == unknown.Id).Car_Id);
                // The notification goes to the inspectorate with no inspector set and lists the
                // owner, the registration plate and the notice's regional document number.
                var note = uow.DbSet<Notification>().Single(x => x.Inspectorate_Id == inspector.Inspectorate_Id && x.Inspector_Id == null);
                Assert.Equal("Найдена техника, подлежащая снятию. Владелец: ООО Агро, Гос.рег.знак: 77 КА 1234, Номер заголовка документа региональный: 77-0300", note.Text);
            }
        }

        [Fact]
        public void InformationMessageWithoutDataIsReportedAndOneOfNoKnownKindRefused()
        {
            var info = new USMTQueryInfo();
            string shortText;
            long? objectId;
            // An I03 element without children yields the no-data text and no object id, while a
            // message with no known kind element throws.
            Assert.Equal("Данные отсутствуют.", info.ResponseTextInformationMessage("<Message><I03 /></Message>", out shortText, out objectId));
            Assert.Null(objectId);
            Assert.Throws<ApplicationException>(() => info.ResponseTextInformationMessage("<Message />", out shortText, out objectId));
        }

        [Fact]
        public void MarkForSendingQueuesADeleteMessagePerRecordAndReportsProgress()
        {
            var inspector = _db.NewInspector();
            // The region code set here is copied onto the created deletion record.
            Current.RegionCode = 77;
            var logs = new List<string>();
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            // Progress events may arrive on another thread, so the list is locked while each log
            // text is taken from the loader state.
            worker.ProgressChanged += (s, e) => { lock (logs) logs.Add(((IS.DaldeNia.Platform.DAL.Common.AbstractUSMTLoader.USMTLoaderState)e.UserState).log); };
            var rows = new List<USMTDeletedRecordsView>
            {
                new USMTDeletedRecordsView { NumDocRegional = "77-0100", NumDocAdditional = "1", TableName = "CarSet" },
                new USMTDeletedRecordsView { NumDocRegional = null, TableName = "CertificateSet" }
            };
            using (var uow = new UnitOfWorkPlatform())
            {
                new USMTDeletedRecordsViewDAO(uow).MarkForSending(rows, "Ошибка ввода", worker);
            }
            // Waits up to 100 × 50 ms = 5 s for the two progress reports.
            for (int i = 0; i < 100 && logs.Count < 2; i++) Thread.Sleep(50);

            // Each of the two rows produces one report.
            Assert.Contains(logs, x => x.EndsWith("Помечена на удаление запись из таблицы CarSet с номером: 77-0100"));
            Assert.Equal(2, logs.Count);
            using (var uow = new UnitOfWorkPlatform())
            {
                // A row with a regional number gets status 0 and an unsent delete message for the
                // inspector the fixture created, carrying the deletion cause; the row without one
                // gets status 1.
                var record = uow.DbSet<USMTDeletedRecords>().Single(x => x.NumDocRegional == "77-0100");
                Assert.Equal(0, record.Status);
                Assert.Equal(77, record.RegionCode);
                var message = uow.DbSet<USMTInformationMessage>().Single(x => x.USMTDeletedRecords_Id == record.Id);
                Assert.Equal(inspector.Id, message.Inspector_Id);
                Assert.False(message.IsSent);
                Assert.Contains("<DELETION_CAUSE>Ошибка ввода</DELETION_CAUSE>", message.Content);
                Assert.Equal(1, uow.DbSet<USMTDeletedRecords>().Single(x => x.TableName == "CertificateSet").Status);
            }
        }

        [Fact]
        public void InformationMessageDAOReadsWritesAndQueuesDeleteMessages()
        {
            var inspector = _db.NewInspector();
            var sent = Sent(inspector);
            using (var uow = new UnitOfWorkPlatform())
            {
                var dao = new USMTInformationMessageDAO(uow);
                var message = dao.GetByParentId(sent.ParentId.Value);
                message.MessageId = Guid.NewGuid();
                var record = new USMTDeletedRecordsDAO(uow).AddRecord("77-0200", "2", 77, new DateTime(2024, 1, 2), "Дубль", "CarSet");
                // The delete message for the record has no inspector, and its Content holds the
                // deletion date in year-month-day form.
                var delete = dao.CreateDeletedRecord(record, true);
                uow.SaveChanges();
                // The changed MessageId is found after SaveChanges, and an unknown id gives null.
                Assert.Equal(sent.Id, dao.GetByMessageId(message.MessageId.Value).Id);
                Assert.Null(dao.GetByMessageId(Guid.NewGuid()));
                Assert.Equal(delete.Id, dao.GetByParentId(delete.ParentId.Value).Id);
                Assert.Null(delete.Inspector_Id);
                Assert.Contains("<DELETION_DATE>2024-01-02</DELETION_DATE>", delete.Content);
            }
        }

        [Fact]
        public void BackUpWritesACopyOfTheUsmtDatabaseToTheBackupFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "usmt-backup-" + Guid.NewGuid().ToString("N"));
            // Load is given a folder that does not exist yet and must leave exactly one backup
            // file there.
            new USMTLoader().Load(folder);

            var file = Directory.GetFiles(folder).Single();
            // The file name ends in Archive_DaldeNiaUSMT_date_ followed by six numeric groups and
            // .bak.
            Assert.Matches(@"Archive_DaldeNiaUSMT_date_\d\d_\d\d_\d{4}_\d\d_\d\d_\d\d\.bak$", file);
            // The backup is an SQLite file whose IncomingMessage row count must equal the server
            // table's.
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file))
            using (var cmd = new Mono.Data.Sqlite.SqliteCommand("SELECT COUNT(*) FROM IncomingMessage", c))
            using (var server = new SqlConnection(DatabaseFixture.UsmtConnectionString))
            using (var serverCmd = new SqlCommand("SELECT COUNT(*) FROM dbo.IncomingMessage", server))
            {
                c.Open();
                server.Open();
                Assert.Equal(Convert.ToInt64(serverCmd.ExecuteScalar()), cmd.ExecuteScalar());
            }
            // The temporary folder is removed only when every assertion above has passed.
            Directory.Delete(folder, true);
        }
    }
}

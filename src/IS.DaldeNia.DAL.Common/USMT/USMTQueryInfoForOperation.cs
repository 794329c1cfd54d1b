/*
 * Matches USMT records about vehicle inspections and deregistrations against locally registered
 * cars and saves the outcome. FindCheckupOperation looks up an existing checkup operation inside a
 * unit of work supplied by the caller. CreateCheckupOperation and FindCarForDeregistration each
 * open their own UnitOfWorkPlatform, match the car, fill in or attach records, and commit once
 * with SaveChangesWithoutCheck. Both wrap any failure in an ApplicationException that keeps the
 * original as the inner exception. The car-matching branches write a "found by" note onto the
 * incoming record, which tells which identifiers matched.
 */
using System;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Consts;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.DAL.Common.USMT
{
    public class USMTQueryInfoForOperation
    {
        /// <summary>
        /// Находит операцию ТО
        /// </summary>
        /// <param name="uow">Uow</param>
        /// <param name="checkup">Запись УСМТ</param>
        /// <returns>Операции, найденные в системе ТО-Мониторинг</returns>
        public CheckupRegisteredCarOperation FindCheckupOperation(UnitOfWorkBase uow, USMTCheckupOperationCar checkup)
        {
            CheckupRegisteredCarOperation operation = null;

            // Операции могут быть проведены как в нашей системе, так и в соседней системе.
            // 1) Если операция проведена в нашей системе, то УСМТ нам присылает в записи ТО запись об операции ТО.
            // Найти операцию из УСМТ про ТО можно проверкой InspectionCertificateSeries, InspectionCertificateNumber

            // 2) Если операция проведена в соседней системе, то УСМТ присылает нам операцию ТО как запись о ТО, а запись об операции у нас самостоятельно создается (потом).
            // Найти операцию из УСМТ про ТО по реквизитам 1) VIN, 2) CertificateSeries, 3) CertificateNumber, 4) InspectionDate

            long? operation_id = null;
            // Проверка на проведение ТО в наших системах
            if (!string.IsNullOrEmpty(checkup.InspectionCertificateSeries) &&
                !string.IsNullOrEmpty(checkup.InspectionCertificateNumber)
            )
            {
                // First pass is for operations carried out in this system. It needs both
                // certificate series and number. It only accepts operations already linked to a
                // USMT record, and takes the first id if several rows match.
                operation_id =
                    uow.ExecuteQuery<long?>(
                        "SELECT Id FROM OperationSet_CheckupRegisteredCarOperation as ocrco WHERE InspectionCertificateSeries={0} AND InspectionCertificateNumber={1} AND USMTCheckupOperationCar_Id is not null",
                        checkup.InspectionCertificateSeries, checkup.InspectionCertificateNumber).FirstOrDefault();
            }
            // Проверка на проведение ТО в других системах, определение своей операции ТО по своим реквизитам
            if (!operation_id.HasValue)
            {
                // Runs when the first pass found nothing, including when the series or number was
                // empty. It matches the operation through its linked USMT record on VIN,
                // certificate series, certificate number and inspection date together.
                operation_id =
                    uow.ExecuteQuery<long?>(
                        @"SELECT ocrco.Id FROM OperationSet_CheckupRegisteredCarOperation as ocrco
                           JOIN USMTCheckupOperationCarSet co ON ocrco.USMTCheckupOperationCar_Id = co.Id 
                           WHERE co.VIN = {0} AND co.CertificateSeries = {1} AND co.CertificateNumber = {2} AND co.InspectionDate = {3}",
                        checkup.VIN, checkup.CertificateSeries, checkup.CertificateNumber, checkup.InspectionDate
                        ).FirstOrDefault();
            }

            // Returns null when neither query found an id. Otherwise the operation is loaded
            // through the DAO in the same unit of work, so a caller can modify it and save it
            // there.
            if (operation_id.HasValue)
            {
                operation = new CarViewForUSMTDAO(uow).GetCheckupOperation(operation_id.Value);
            }
            return operation;
        }

        /// <summary>
        /// Создание операции ТО
        /// </summary>
        /// <param name="checkup">запись из УСМТ</param>
        /// <returns>Создается операция ТО(либо используется существующая) и возваращается USM-запись, ссылающаяся на эту операцию</returns>
        public long CreateCheckupOperation(USMTCheckupOperationCar checkup)
        {
            try
            {
                // Everything below shares this one unit of work, so the reused or newly created
                // operation and the USMT record are committed together at the final save.
                using (var uow = new UnitOfWorkPlatform())
                {
                    CarViewForUSMTDAO dao = new CarViewForUSMTDAO(uow);
                    USMTCheckupOperationCar usmtOperationCar = null;

                    // получаем автомобиль по реквизитам из УСМТ
                    var list = dao.GetCarByWorkNumberAndSvr(checkup.VIN, checkup.CertificateSeries, checkup.CertificateNumber, checkup.InspectionDate.Value);
                    // An operation is only created or updated when exactly one car matches all
                    // criteria. Zero or several matches just annotate the USMT record.
                    if (list.Count == 1)
                    {
                        // создание своей ТО операции
                        CheckupRegisteredCarOperation co = FindCheckupOperation(uow, checkup);
                        // Reuses an operation found by FindCheckupOperation, so re-processing the
                        // same USMT record updates it instead of duplicating it. Otherwise a new
                        // tracked entity is created and added.
                        if (co == null)
                        {
                            co = uow.DbSet<CheckupRegisteredCarOperation>().Create();
                            uow.DbSet<CheckupRegisteredCarOperation>().Add(co);
                        }
                        co.InspectionCertificateSeries = checkup.InspectionCertificateSeries;
                        co.InspectionCertificateNumber = checkup.InspectionCertificateNumber;
                        co.InspectionAgency = checkup.InspectionAgency;
                        co.OperationDate = checkup.InspectionDate;
                        // The next checkup is taken from the certificate validity if present.
                        // Otherwise, for an inspection on day D, it is D plus one year if passed,
                        // or D itself if failed. IsPassedTechnicalInspection must have a value or
                        // this throws.
                        co.NextCheckupDate = checkup.InspectionCertificateValidity ?? (checkup.IsPassedTechnicalInspection.Value ? checkup.InspectionDate.Value.AddYears(1) : checkup.InspectionDate);
                        co.CheckupResult_Id = checkup.IsPassedTechnicalInspection.Value
                                                  ? CheckupResultConsts.Passed
                                                  : CheckupResultConsts.OtherTrouble;
                        co.IsCheckupInOtherRegion = true;

                        co.Person_Id = list[0].Person_Id;
                        // The inspector and, below, the car and owner all come from the single
                        // matched car row.
                        co.Inspector_Id = new USMTQueryInfo().GetUser(list[0].InspectorateCode);
                        co.OperationType_Id = PlatformOperationTypeConsts.CheckupOperation;
                        co.CarOperation_Id = list[0].Id;
                        int checkupNumber;
                        // The act number is copied only when it parses as an int, and it is
                        // re-formatted, so "007" is stored as "7". Non-numeric input leaves
                        // NumberOfAct unchanged, which keeps the old value on a reused operation.
                        if (int.TryParse(checkup.InspectionActNumber, out checkupNumber))
                        {
                            co.NumberOfAct = checkupNumber.ToString();
                        }
                        //set tax
                        co.CheckupTax = co.IsIssueAct =
                            co.IsNotGetAllTax = co.IsNotGetGosTax = co.IsNotGetGosTaxAct = co.IsNotGetTax = co.IsTaxOnCategory = false;
                        // All tax flags above are cleared and the operation is marked as not paid.
                        co.IsNotPayment = true;
                        co.Note = !checkup.InspectionCertificateValidity.HasValue && checkup.IsPassedTechnicalInspection.Value
                                      ? "Из ФГИС УСМТ пришло с пустой датой следующего осмотра. Дата проставлена автоматически плюс 1 год"
                                      : "";


                        // Points the USMT record at the inspectorate of the matched car. GetByCode
                        // is dereferenced directly, so an unknown code throws and the whole
                        // operation is rolled into the ApplicationException.
                        checkup.Inspectorate_Id = new InspectorateDAO(uow).GetByCode(list[0].InspectorateCode).Id;
                        checkup.HasOperation = true;
                        //Кол-во найденных по разным критериям
                        if (list[0].VIN != null && list[0].VIN.ToUpper() == checkup.VIN.ToUpper())
                        {
                            // Checks are made case-insensitively in order: first VIN, then the
                            // car's work number against the USMT VIN field. If neither matches,
                            // the car must have matched by combined criteria.
                            checkup.Note = USMTCarFoundTextConst.FoundVinAndSvr;
                        }
                        else if (list[0].WorkNumber != null && list[0].WorkNumber.ToUpper() == checkup.VIN.ToUpper())
                        {
                            checkup.Note = USMTCarFoundTextConst.FoundWorkNumberAndSvr;
                        }
                        else
                        {
                            checkup.Note = USMTCarFoundTextConst.FoundWorkNumberAndVinAndSvr;
                        }
                        // The record returned here is linked to the operation through both the
                        // foreign key and the navigation property. Its Id is the method's result.
                        usmtOperationCar = new USMTQueryInfo().FindUSMTCheckupOperationCar(checkup, uow);
                        co.USMTCheckupOperationCar_Id = usmtOperationCar.Id;
                        co.USMTCheckupOperationCar = usmtOperationCar;
                    }
                    else
                    {
                        //Если не найден по TP и по VIN, то поиск ликших TP
                        if (list.Count == 0)
                        {
                            // Looser search used only when the strict search found nothing. Even a
                            // single hit here creates no operation. It only sets a note and the
                            // inspectorate.
                            list = dao.GetCarByWorkNumberOrSvr(checkup.VIN, checkup.CertificateSeries, checkup.CertificateNumber, checkup.InspectionDate.Value);
                            if (list.Count == 1)
                            {
                                if (list[0].VIN != null && list[0].VIN.ToUpper() == checkup.VIN.ToUpper())
                                {
                                    checkup.Note = USMTCarFoundTextConst.ShortFoundVin;
                                }
                                else if (list[0].WorkNumber != null && list[0].WorkNumber.ToUpper() == checkup.VIN.ToUpper())
                                {
                                    checkup.Note = USMTCarFoundTextConst.ShortFoundWorkNumber;
                                }
                                else if (list[0].WorkNumber != null && list[0].VIN != null && ((list[0].WorkNumber.ToUpper() + "/" + list[0].VIN.ToUpper()) == checkup.VIN.ToUpper()))
                                {
                                    // Covers USMT sending work number and VIN joined by a slash.
                                    // For example, work number "ab12" and VIN "xyz" match a USMT
                                    // VIN of "AB12/XYZ".
                                    checkup.Note = USMTCarFoundTextConst.ShortFoundWorkNumberAndVin;
                                }
                                else
                                {
                                    checkup.Note = USMTCarFoundTextConst.ShortFoundSvr;
                                }
                                checkup.Inspectorate_Id = new InspectorateDAO(uow).GetByCode(list[0].InspectorateCode).Id;
                            }
                            else if (list.Count > 1)
                            {
                                checkup.Note = USMTCarFoundTextConst.FoundMoreThanOneShortFound;
                            }
                        }
                        else if (list.Count > 1)
                        {
                            // Reached when the strict search returned several cars. The looser
                            // search is not attempted.
                            checkup.Note = USMTCarFoundTextConst.FoundMoreThanOne;
                        }

                        // The USMT record is still looked up and saved without an operation, so
                        // the returned id always refers to the USMT record and not to an
                        // operation.
                        usmtOperationCar = new USMTQueryInfo().FindUSMTCheckupOperationCar(checkup, uow);
                    }
                    // Commits the operation and the USMT record changes in one call.
                    uow.SaveChangesWithoutCheck();
                    return usmtOperationCar.Id;
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing InspectionDate or a missing pass flag, surfaces
                // as this ApplicationException.
                throw new ApplicationException("Возникла ошибка при создании операции ТО" + ExceptionHelper.GetFullMessage(e),
                                               e);
            }
        }

        /// <summary>
        /// Находит технику, подлежащую снятию с учёта, и сохраняет запись УСМТ
        /// </summary>
        /// <param name="car">Запись УСМТ о снятии с учёта</param>
        public void FindCarForDeregistration(USMTCarDeregistrationOperation car)
        {
            try
            {
                using (var uow = new UnitOfWorkPlatform())
                {
                    CarViewForUSMTDAO carDAO = new CarViewForUSMTDAO(uow);
                    // Unlike the checkup path, the lookup has no date argument and there is no
                    // looser fallback search.
                    var list = carDAO.GetCarByWorkNumberAndSvr(car.VIN, car.CertificateSeries, car.CertificateNumber);
                    // Only a single match sets the car, the note and the notification. With no
                    // match the record is still saved with its note untouched.
                    if (list.Count == 1)
                    {
                        car.Car_Id = list[0].Car_Id;
                        long inspektorateId = new InspectorateDAO(uow).GetByCode(list[0].InspectorateCode).Id;
                        //Кол-во найденных по разным критериям
                        if (list[0].VIN != null && list[0].VIN.ToUpper() == car.VIN.ToUpper())
                        {
                            car.Note = USMTCarFoundTextConst.FoundVinAndSvr;
                        }
                        else if (list[0].WorkNumber != null && list[0].WorkNumber.ToUpper() == car.VIN.ToUpper())
                        {
                            car.Note = USMTCarFoundTextConst.FoundWorkNumberAndSvr;
                        }
                        else
                        {
                            car.Note = USMTCarFoundTextConst.FoundWorkNumberAndVinAndSvr;
                        }

                        // The text combines the owner and registration plate from the matched car
                        // with the regional document number from the USMT record.
                        string notificationText=string.Format("Найдена техника, подлежащая снятию. Владелец: {0}, Гос.рег.знак: {1}, Номер заголовка документа региональный: {2}", list[0].PersonName,list[0].GrzSerieNumber , car.NumDocRegional);
                        new NotificationDAO(uow).AddNotificationForInspectorate(inspektorateId,notificationText,NotificationTypeConst.NotificationInformation,NotificationTypeForGroupingConst.USMTInformation,false,1,false);
                    }
                    else if (list.Count > 1)
                    {
                        car.Note = USMTCarFoundTextConst.FoundMoreThanOne;
                    }
                    // The deregistration record is always added as new here, whatever the match
                    // result, so processing the same record twice adds it twice.
                    uow.DbSet<USMTCarDeregistrationOperation>().Add(car);
                    uow.SaveChangesWithoutCheck();
                }
            }
            catch (Exception e)
            {
                // Wraps the failure together with the full inner message, as the checkup path
                // does.
                throw new ApplicationException("Возникла ошибка при получение информационного сообщения УСМТ \"Информация о необходимости снятия с учёта техники\"." + ExceptionHelper.GetFullMessage(e),
                                               e);
            }
        }
    }
}

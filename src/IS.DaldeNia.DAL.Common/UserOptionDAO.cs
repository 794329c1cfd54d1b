/*
 * Reads and writes per-inspector option values, each a UserOption row tied through UserOptionType
 * to a named option type. The constructor fills two name-keyed tables: OptionTypes pairs option
 * names with a CLR type, and DefaultOptionValue holds the string an option falls back to when it
 * has no stored row or value. Get is the central lookup. It checks entities already tracked, then
 * the database, and otherwise adds a new option seeded from DefaultOptionValue. SetUserOption,
 * GetCurrentUserOption, GetImnsWeb and SetNextNumberOfActOption all go through Get, while
 * GetAllForInspector merges every option type with the inspector's stored rows, and the static
 * GetImns and SetImns convert between Imns lists and XML text.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Collections.Generic;
using System.Xml;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common.Administration.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Data access object for UserOption entities; the name-keyed tables are built per instance in
    /// the constructor, so every new UserOptionDAO repeats that setup.
    /// </summary>
    public class UserOptionDAO : AbstractDAO<UserOption>, IUserOptionDAO
    {
        #region Свойства и переменные
        /// <summary>
        /// Eager-loads UserOptionType so that LoadForInspector and GetAllForInspector can read
        /// OptionTypeName without a separate load; Get does not use this view and builds its own
        /// Include.
        /// </summary>
        protected override IQueryable<UserOption> DbSetView
        {
            get { return DbSet.Include(x => x.UserOptionType); }
        }

        /// <summary>
        /// Наименование опций по умолчанию
        /// </summary>
        Dictionary<string, string> DefaultOptionValue { get; set; }

        /// <summary>
        /// Типы опций
        /// </summary>
        Dictionary<string, Type> OptionTypes { get; set; }
        #endregion
        #region Конструкторы и методы
        public UserOptionDAO(UnitOfWorkBase context) : base(context)
        {
            // Shared by all options whose values are plain strings.
            var type = typeof(string);

            // Dictionary.Add throws ArgumentException on a repeated key, so each option name may
            // appear only once here or constructing any UserOptionDAO fails. A few names, such as
            // the education document issue date and EPGUMessageDateFrom, are paired with null
            // instead of a type.
            OptionTypes = new Dictionary<string, Type>();
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._lastDateCheckCertDate, typeof(DateTime?));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._lastDateCheckNotPaidAdmViolation, typeof(DateTime?));
            OptionTypes.Add("IsNavBarExpanded", typeof(bool));
            OptionTypes.Add("CreateResponseFile", typeof(bool));
            OptionTypes.Add("ImnsFileNumber", typeof(int));
            OptionTypes.Add("ImnsGIBDDFileNumber", typeof(int));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._requestedPost, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._requestedName, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._permittedPost, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._permittedName, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._releasedPost, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._releasedName, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._receivedPost, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._receivedName, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._responsiblePerformerPost, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._responsiblePerformerName, type);
            OptionTypes.Add("IsShortReasonIssueInPrintSVR", typeof(bool));
            OptionTypes.Add("IsCopyQualificationToCertificate", typeof(bool));
            OptionTypes.Add("MessageOverdueTO", typeof(bool));
            OptionTypes.Add("HideOldActTOTemplates", typeof(bool));
            OptionTypes.Add("PrintQR", typeof(bool));
            OptionTypes.Add("PrintSmallKvit", typeof(bool));
            OptionTypes.Add("SendGisGmp", typeof(bool));
            OptionTypes.Add("NotDisableUTMByFSSP", typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._isAllOperation, typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentType, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentQualification, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentIssued, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentCategories, type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentIssueDate, null);
            OptionTypes.Add("DeleteSpaceGRZ", typeof(bool));
            // These colour options line up with the colour defaults further down, which are stored
            // as text produced by ColorHelper.ColorHexConverter.
            OptionTypes.Add("WithoutCheckupColor", typeof(System.Drawing.Color));
            OptionTypes.Add("LeasingColor", typeof(System.Drawing.Color));
            OptionTypes.Add("ConstraintColor", typeof(System.Drawing.Color));
            OptionTypes.Add("MortgageCarColor", typeof(System.Drawing.Color));
            OptionTypes.Add("StealingColor", typeof(System.Drawing.Color));
            OptionTypes.Add("DeprivationColor", typeof(System.Drawing.Color));
            OptionTypes.Add("IsGetByGRZColor", typeof(System.Drawing.Color));
            OptionTypes.Add("SMEVQueryResult20MinutesColor", typeof(System.Drawing.Color));
            OptionTypes.Add("SMEVQueryResult120MinutesColor", typeof(System.Drawing.Color));
            OptionTypes.Add("SMEVQueryResultMore120MinutesColor", typeof(System.Drawing.Color));
            OptionTypes.Add("OpenRegistrationFormAfterRegistration", typeof(bool));
            OptionTypes.Add("OpenOperationFormAfterAddedPerson", typeof(bool));
            OptionTypes.Add("SpecialNotesToCategories", typeof(bool));
            OptionTypes.Add("FullAddressInCertificate", typeof(bool));
            OptionTypes.Add("RemoveCommas", typeof(bool));
            OptionTypes.Add("IsPrintInspectorCheckupDo", typeof(bool));
            OptionTypes.Add("NextCheckupNumber", typeof(int));
            OptionTypes.Add("IsHideTimeResolution", typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._removeEmptyPositionInQRCODEAddress, typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._maxLengthPurposeQRCode, typeof(int));
            OptionTypes.Add("ShowPersonDataForm", typeof(bool));
            OptionTypes.Add("ShowPhotoInPersonDataForm", typeof(bool));
            OptionTypes.Add("LastGrz", type);
            OptionTypes.Add("LastSvr", type);
            OptionTypes.Add("LastPsm", type);
            OptionTypes.Add("LastCheckup", type);
            OptionTypes.Add("LastCertificate", type);
            OptionTypes.Add("SvrLimit", type);
            OptionTypes.Add("PsmLimit", type);
            OptionTypes.Add("GrzLimit", type);
            OptionTypes.Add("CheckupLimit", type);
            OptionTypes.Add("AggregateLimit", type);
            OptionTypes.Add("MortgageGroupLimit", type);
            OptionTypes.Add("MortgageOneCarLimit", type);
            OptionTypes.Add("TransitLimit", type);
            OptionTypes.Add("CertificateLimit", type);
            OptionTypes.Add("TimeResolutionLimit", type);
            OptionTypes.Add("TempCertificateIssueOperationLimit", type);
            OptionTypes.Add("ResolutionLimit", type);
            OptionTypes.Add("ProtocolPhysicalLimit", type);
            OptionTypes.Add("ProtocolJuridicalLimit", type);
            OptionTypes.Add("EnableSelectLogs", typeof(bool));
            OptionTypes.Add("AddSpecialMarkInTempRegistration", typeof(bool));
            OptionTypes.Add("ArchiveImns", typeof(bool));
            OptionTypes.Add("AddressZipCode", type);
            OptionTypes.Add("AddressRegion", type);
            OptionTypes.Add("AddressRegionDistrict", type);
            OptionTypes.Add("AddressCity", type);
            OptionTypes.Add("AddressVillage", type);
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._isQRCodeFullSum, typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._isQRCodeShortAddress, typeof(bool));
            OptionTypes.Add("IsIssueLamBag", typeof(bool));
            OptionTypes.Add("UsePhotocopy", typeof(bool));
            OptionTypes.Add("CheckFine", typeof(bool));
            OptionTypes.Add("AllowOtherPersonOperation", typeof(bool));
            OptionTypes.Add("PersonFormInspectorate", typeof(int));
            OptionTypes.Add("ImnsMoverType", typeof(bool));
            OptionTypes.Add("ImnsFileName", type);
            OptionTypes.Add("ImnsFileName_2016", type);
            OptionTypes.Add("SvrNotes", type);
            OptionTypes.Add("SvrNotesLeasingGiver", type);
            OptionTypes.Add("FSSPFileName", type);
            OptionTypes.Add("EPGUMessageDateFrom", null);
            OptionTypes.Add("ConsolidationReportKr", typeof(int));
            OptionTypes.Add("ConsolidationReportKload", typeof(int));
            OptionTypes.Add("ConsolidationReportKadmViolCountInsp", typeof(int));
            OptionTypes.Add("ConsolidationReportKadmViolCountMonth", typeof(int));
            OptionTypes.Add("ConsolidationReportKcer", typeof(int));
            OptionTypes.Add("NameToSpecialNotes", typeof(bool));
            OptionTypes.Add("LastVersionShowChanges", typeof(int));
            OptionTypes.Add("RegistrationDiargamm", typeof(bool));
            OptionTypes.Add("CheckupDiagramm", typeof(bool));
            OptionTypes.Add("OperationDiagramm", typeof(bool));
            OptionTypes.Add("MoneyDiagramm", typeof(bool));
            OptionTypes.Add("CheckupExecutionPlanDiagramm", typeof(bool));
            OptionTypes.Add("CarByGroupDiagramm", typeof(bool));
            OptionTypes.Add("AdministrativeViolationDiagramm", typeof(bool));
            OptionTypes.Add("QRCodeEncoding", type);
            OptionTypes.Add("PrintFIOInLastNameQRCode", typeof(bool));
            OptionTypes.Add("IsSelectTopInRegistrationTab", typeof(bool));
            OptionTypes.Add("TypePersonDataCollection", typeof(int));
            OptionTypes.Add("IsPrintFIODirectorInUTM", typeof(bool));
            OptionTypes.Add("IsPrintFIODirectorInSVR", typeof(bool));
            OptionTypes.Add("IsAllowPrintTD", typeof(bool));
            OptionTypes.Add("IsPrintChangeDateInPsm", typeof(bool));
            OptionTypes.Add("ShowOnlyFullMatchCarsFSSP", typeof(bool));
            OptionTypes.Add("UseUniqueFileNumberImns", typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._clientThumbprint, type);
            OptionTypes.Add("LogErrorsImns", typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._resolutionActivateDate, typeof(int));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._universalQueryFindOnlyNotArchiveCars, typeof(bool));
            OptionTypes.Add(Core.Data.Consts.UserOptionTypeConst._universalQueryIsGenerateFileForAllPersons, typeof(bool));
            OptionTypes.Add("InformationExam", typeof(bool));
            OptionTypes.Add("FSSPFileNameVariant", type);
            OptionTypes.Add("IsSmallQRCode", typeof(bool));
            OptionTypes.Add("PathToExportImns", type);
            OptionTypes.Add("AddUtilizationTaxToSpecialMarks", typeof(bool));
            OptionTypes.Add("LastEPGUOverdueStatement", typeof(DateTime?));
            OptionTypes.Add("AddressGtnOrderService",type);

            // Defaults are kept as the same strings stored in ValueData. The key set is not the
            // same as OptionTypes: names such as IsLostUTMColor, Imnss and the Comission entries
            // appear only here. As above, a repeated key makes the constructor throw.
            DefaultOptionValue = new Dictionary<string, string>();
            DefaultOptionValue.Add("AddUtilizationTaxToSpecialMarks", "false");
            // DateTime.ToString() with no format uses the current culture, so the default text for
            // date options depends on the culture the process runs under.
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._lastDateCheckCertDate, DateHelper.GtnBeginDate.ToString());
            DefaultOptionValue.Add("IsNavBarExpanded", "true");
            DefaultOptionValue.Add("CreateResponseFile", "true");
            DefaultOptionValue.Add("ImnsFileNumber", "1");
            DefaultOptionValue.Add("ImnsGIBDDFileNumber", "1");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._requestedPost, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._requestedName, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._permittedPost, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._permittedName, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._releasedPost, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._releasedName, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._receivedPost, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._receivedName, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._responsiblePerformerPost, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._responsiblePerformerName, "");
            DefaultOptionValue.Add("IsShortReasonIssueInPrintSVR", "false");
            DefaultOptionValue.Add("IsCopyQualificationToCertificate", "true");
            DefaultOptionValue.Add("MessageOverdueTO", "true");
            DefaultOptionValue.Add("HideOldActTOTemplates", "false");
            DefaultOptionValue.Add("PrintQR", "false");
            DefaultOptionValue.Add("PrintSmallKvit", "false");
            DefaultOptionValue.Add("SendGisGmp", "false");
            DefaultOptionValue.Add("NotDisableUTMByFSSP", "false");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._isAllOperation, "false");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentType, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentQualification, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentIssued, "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentCategories, "");
            // A null default is still a present key. GetAllForInspector therefore assigns null,
            // and Get stores null for a new option instead of falling back to "0".
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._educationDocumentIssueDate, null);
            DefaultOptionValue.Add("DeleteSpaceGRZ", "false");
            // The colour is passed through ColorHelper.ColorHexConverter, so the default is
            // whatever string that helper returns for it.
            DefaultOptionValue.Add("WithoutCheckupColor", ColorHelper.ColorHexConverter(System.Drawing.Color.DarkGray));
            DefaultOptionValue.Add("LeasingColor", ColorHelper.ColorHexConverter(System.Drawing.Color.FromArgb(255, 0, 175, 255)));
            DefaultOptionValue.Add("ConstraintColor", ColorHelper.ColorHexConverter(System.Drawing.Color.FromArgb(255, 153, 187, 153)));
            DefaultOptionValue.Add("MortgageCarColor", ColorHelper.ColorHexConverter(System.Drawing.Color.FromArgb(255, 0, 223, 255)));
            DefaultOptionValue.Add("StealingColor", ColorHelper.ColorHexConverter(System.Drawing.Color.FromArgb(255, 255, 153, 153)));
            DefaultOptionValue.Add("DeprivationColor", ColorHelper.ColorHexConverter(System.Drawing.Color.FromArgb(255, 255, 170, 170)));
            DefaultOptionValue.Add("IsGetByGRZColor", ColorHelper.ColorHexConverter(System.Drawing.Color.Aqua));
            DefaultOptionValue.Add("SMEVQueryResult20MinutesColor", ColorHelper.ColorHexConverter(System.Drawing.Color.LawnGreen));
            DefaultOptionValue.Add("SMEVQueryResult120MinutesColor", ColorHelper.ColorHexConverter(System.Drawing.Color.LightGreen));
            DefaultOptionValue.Add("SMEVQueryResultMore120MinutesColor", ColorHelper.ColorHexConverter(System.Drawing.Color.Green));
            DefaultOptionValue.Add("IsLostUTMColor", ColorHelper.ColorHexConverter(System.Drawing.Color.Coral));
            DefaultOptionValue.Add("IsStealingUTMColor", ColorHelper.ColorHexConverter(System.Drawing.Color.Red));
            DefaultOptionValue.Add("IsNotValidUTMColor", ColorHelper.ColorHexConverter(System.Drawing.Color.Gray));
            DefaultOptionValue.Add("SMEVQueryResultMore20MinutesColor", ColorHelper.ColorHexConverter(System.Drawing.Color.Green));
            DefaultOptionValue.Add("JuridicalPersonIsLiquidatedColor", ColorHelper.ColorHexConverter(System.Drawing.Color.PaleVioletRed));
            DefaultOptionValue.Add("MandatoryFieldColor", ColorHelper.ColorHexConverter(System.Drawing.Color.FromArgb(255, 255, 255, 170)));
            DefaultOptionValue.Add("IsShowMandatoryField", "true");
            DefaultOptionValue.Add("OpenRegistrationFormAfterRegistration", "false");
            DefaultOptionValue.Add("OpenOperationFormAfterAddedPerson", "false");
            DefaultOptionValue.Add("FullAddressInCertificate", "false");
            DefaultOptionValue.Add("RemoveCommas", "false");
            DefaultOptionValue.Add("IsPrintInspectorCheckupDo", "false");
            // With this default of "0", SetNextNumberOfActOption never advances the counter,
            // because it only writes when the stored number is greater than zero.
            DefaultOptionValue.Add("NextCheckupNumber", "0");
            DefaultOptionValue.Add("IsHideTimeResolution", "false");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._removeEmptyPositionInQRCODEAddress, "false");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._maxLengthPurposeQRCode, "0");
            DefaultOptionValue.Add("ShowPersonDataForm", "true");
            DefaultOptionValue.Add("ShowPhotoInPersonDataForm", "true");
            DefaultOptionValue.Add("LastGrz", @"");
            DefaultOptionValue.Add("LastSvr", @"");
            DefaultOptionValue.Add("LastPsm", @"");
            DefaultOptionValue.Add("LastCheckup", @"");
            DefaultOptionValue.Add("LastCertificate", @"");
            DefaultOptionValue.Add("SvrLimit", @"");
            DefaultOptionValue.Add("PsmLimit", @"");
            DefaultOptionValue.Add("GrzLimit", @"");
            DefaultOptionValue.Add("CheckupLimit", @"");
            DefaultOptionValue.Add("AggregateLimit", @"");
            DefaultOptionValue.Add("MortgageGroupLimit", @"");
            DefaultOptionValue.Add("MortgageOneCarLimit", @"");
            DefaultOptionValue.Add("TransitLimit", @"");
            DefaultOptionValue.Add("CertificateLimit", @"");
            DefaultOptionValue.Add("TimeResolutionLimit", @"");
            DefaultOptionValue.Add("TempCertificateIssueOperationLimit", @"");
            DefaultOptionValue.Add("ResolutionLimit", @"");
            DefaultOptionValue.Add("ProtocolPhysicalLimit", @"");
            DefaultOptionValue.Add("ProtocolJuridicalLimit", @"");
            DefaultOptionValue.Add("EnableSelectLogs", "false");
            DefaultOptionValue.Add("AddSpecialMarkInTempRegistration", "false");
            DefaultOptionValue.Add("ArchiveImns", "true");
            DefaultOptionValue.Add("AddressZipCode", "");
            DefaultOptionValue.Add("AddressRegion", "");
            DefaultOptionValue.Add("AddressRegionDistrict", "");
            DefaultOptionValue.Add("AddressCity", "");
            DefaultOptionValue.Add("AddressVillage", "");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._isQRCodeFullSum, "true");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._isQRCodeShortAddress, "false");
            DefaultOptionValue.Add("IsIssueLamBag", "false");
            DefaultOptionValue.Add("UsePhotocopy", "false");
            DefaultOptionValue.Add("CheckFine", "false");
            DefaultOptionValue.Add("AllowOtherPersonOperation", "false");
            DefaultOptionValue.Add("PersonFormInspectorate", "-2");
            DefaultOptionValue.Add("ImnsMoverType", "false");
            DefaultOptionValue.Add("ImnsFileName", string.Empty);
            DefaultOptionValue.Add("ImnsFileName_2016", string.Empty);
            DefaultOptionValue.Add("SvrNotes", "ЛИЗИНГОПОЛУЧАТЕЛЬ");
            DefaultOptionValue.Add("SvrNotesLeasingGiver", "ЛИЗИНГОДАТЕЛЬ");
            DefaultOptionValue.Add("FSSPFileName", "GTN");
            DefaultOptionValue.Add("EPGUMessageDateFrom", null);
            DefaultOptionValue.Add("ConsolidationReportKr", "50");
            DefaultOptionValue.Add("ConsolidationReportKload", "800");
            DefaultOptionValue.Add("ConsolidationReportKadmViolCountInsp", "10");
            DefaultOptionValue.Add("ConsolidationReportKadmViolCountMonth", "5");
            DefaultOptionValue.Add("ConsolidationReportKcer", "100");
            DefaultOptionValue.Add("NameToSpecialNotes", "false");
            DefaultOptionValue.Add("LastVersionShowChanges", "111");
            DefaultOptionValue.Add("RegistrationDiargamm", "false");
            DefaultOptionValue.Add("CheckupDiagramm", "false");
            DefaultOptionValue.Add("OperationDiagramm", "false");
            DefaultOptionValue.Add("MoneyDiagramm", "false");
            DefaultOptionValue.Add("CheckupExecutionPlanDiagramm", "false");
            DefaultOptionValue.Add("CarByGroupDiagramm", "false");
            DefaultOptionValue.Add("AdministrativeViolationDiagramm", "false");
            DefaultOptionValue.Add("QRCodeEncoding", "ST00012");
            DefaultOptionValue.Add("PrintFIOInLastNameQRCode", "false");
            DefaultOptionValue.Add("IsSelectTopInRegistrationTab", "false");
            DefaultOptionValue.Add("TypePersonDataCollection", "0");
            DefaultOptionValue.Add("IsPrintFIODirectorInUTM", "false");
            DefaultOptionValue.Add("IsPrintFIODirectorInSVR", "false");
            DefaultOptionValue.Add("IsAllowPrintTD", "false");
            DefaultOptionValue.Add("IsPrintChangeDateInPsm", "false");
            DefaultOptionValue.Add("ShowOnlyFullMatchCarsFSSP", "true");
            DefaultOptionValue.Add("UseUniqueFileNumberImns", "false");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._clientThumbprint, string.Empty);
            DefaultOptionValue.Add("LogErrorsImns", "false");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._resolutionActivateDate, "10");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._universalQueryFindOnlyNotArchiveCars, "false");
            DefaultOptionValue.Add(Core.Data.Consts.UserOptionTypeConst._universalQueryIsGenerateFileForAllPersons, "false");
            DefaultOptionValue.Add("InformationExam", "false");
            // Takes its value from FsspFileNameVariantConsts.Default, so changing that constant
            // changes this default.
            DefaultOptionValue.Add("FSSPFileNameVariant", Platform.Common.FsspFileNameVariantConsts.Default);
            DefaultOptionValue.Add("CountRowRemoveMoving", "0");
            DefaultOptionValue.Add("IsSmallQRCode", "false");
            DefaultOptionValue.Add("PeriodSMEVGetResult", "20");
            DefaultOptionValue.Add("HoursSMEVGetResult", "1");
            DefaultOptionValue.Add("SMEVIsGetAdmViolation", "false");
            // Starting value of the option that GetImnsWeb reads and that GetImns and SetImns
            // parse and build as XML.
            DefaultOptionValue.Add("Imnss", string.Empty);
            DefaultOptionValue.Add("PathToExportImns", @"C:\");
            DefaultOptionValue.Add("SpecialNotesToCategories", "false");
            DefaultOptionValue.Add("InspectorateDirector", "");
            DefaultOptionValue.Add("ComissionChiefPost", "");
            DefaultOptionValue.Add("ComissionChiefName", "");
            DefaultOptionValue.Add("ComissionFirstMemberPost", "");
            DefaultOptionValue.Add("ComissionFirstMemberName", "");
            DefaultOptionValue.Add("ComissionSecondMemberPost", "");
            DefaultOptionValue.Add("ComissionSecondMemberName", "");
            DefaultOptionValue.Add("ComissionEstablismentOrderDate", DateHelper.GtnBeginDate.ToString());
            DefaultOptionValue.Add("ComissionEstablismentOrderNumber", "");
            DefaultOptionValue.Add("WriteOffResponsiblePerson", "");
            DefaultOptionValue.Add("WriteOffStartDate", DateHelper.GtnBeginDate.ToString());
            DefaultOptionValue.Add("WriteOffEndDate", DateHelper.GtnBeginDate.ToString());
            DefaultOptionValue.Add("LastWorkingDay", DateHelper.GtnBeginDate.ToString());
            DefaultOptionValue.Add("LastEPGUOverdueStatement", null);
            DefaultOptionValue.Add("AddressGtnOrderService", string.Empty);
           

        }

        /// <summary>
        /// Получить опции для инспектора
        /// </summary>
        public List<UserOption> LoadForInspector(long inspector_Id)
        {
            // Returns only rows already stored for the inspector. Unlike GetAllForInspector, it
            // adds nothing for option types that have no row.
            return DbSetView.Where(x => x.Inspector_Id == inspector_Id).ToList();
        }

        /// <summary>
        /// Получить все опции для инспектора
        /// </summary>
        public List<UserOption> GetAllForInspector(long inspector_Id)
        {
            // Every option type is loaded into memory, so the result has one entry per type
            // whether or not the inspector has stored it.
            var types = _unitOfWork.DbSet<UserOptionType>().ToList();
            var options = DbSetView.Where(x => x.Inspector_Id == inspector_Id).ToList();
            var result = new List<UserOption>();
            // For example, with three option types and stored rows for two of them, the result
            // holds the two stored options plus one newly built option for the third type.
            foreach (UserOptionType optionType in types)
            {
                // FirstOrDefault keeps only the first row if the inspector has more than one for
                // the same type.
                var option = options.FirstOrDefault(x => x.UserOptionType_Id == optionType.Id);

                if (option != null)
                {
                    // A stored option with a null value gets its default here only when the name
                    // has an entry in DefaultOptionValue; otherwise ValueData stays null. The
                    // value is set on the loaded entity itself, not on a copy.
                    if (option.ValueData == null && DefaultOptionValue.ContainsKey(option.UserOptionType.OptionTypeName))
                    {
                        option.ValueData = DefaultOptionValue[option.UserOptionType.OptionTypeName];
                    }

                    result.Add(option);
                }
                else
                {
                   // The missing option is built with Create rather than Add, unlike in Get. Both
                   // the navigation and the foreign key are set, so callers can read either one.
                   UserOption newOption = Create();
                    newOption.UserOptionType = optionType;
                    newOption.UserOptionType_Id = optionType.Id;
                    newOption.Inspector_Id = inspector_Id;
                    if (DefaultOptionValue.ContainsKey(optionType.OptionTypeName))
                    {
                        newOption.ValueData = DefaultOptionValue[optionType.OptionTypeName];
                    }

                    result.Add(newOption);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the inspector's option with the given type name, creating it with its default
        /// value if no row exists. It never returns null, because every path either finds an
        /// option, adds one or throws ApplicationException when the option type name is unknown.
        /// </summary>
        public virtual UserOption Get(long inspector_Id, string optionTypeName)
        {
            // DbSet.Local is searched first so that an option added earlier in the same unit of
            // work, for example by a previous Get call, is found before it is saved. The
            // UserOptionType null check guards entries whose navigation is not set.
            // SingleOrDefault throws InvalidOperationException if two tracked options match.
            var option = DbSet.Local.SingleOrDefault(x => x.Inspector_Id == inspector_Id && x.UserOptionType != null && x.UserOptionType.OptionTypeName == optionTypeName);
            if (option == null)
            {
                // Falls back to the database, again with SingleOrDefault, so duplicate rows for
                // one inspector and type name cause an exception instead of an arbitrary pick.
                option = DbSet.Include(y=>y.UserOptionType).SingleOrDefault(x => x.Inspector_Id == inspector_Id && x.UserOptionType.OptionTypeName == optionTypeName);
                if (option != null)
                {
                    // The type is looked up again by name and replaces the included one. If no
                    // type with that name is found, the call throws.
                    option.UserOptionType = _unitOfWork.DbSet<UserOptionType>().Where(x => x.OptionTypeName == optionTypeName).FirstOrDefault();

                    if (option.UserOptionType == null)
                    {
                        throw new ApplicationException(string.Format("Не найден тип опции: {0}.", optionTypeName));
                    }
                }
            }

            // No stored or tracked option exists, so one is created. This needs the option type to
            // exist; an unknown name throws before anything is added.
            if (option == null)
            {
                var optionType = _unitOfWork.DbSet<UserOptionType>().Where(x => x.OptionTypeName == optionTypeName).FirstOrDefault();
                if (optionType == null)
                {
                    throw new ApplicationException(string.Format("Не найден тип опции: {0}.", optionTypeName));
                }

                // The new option gets the name's default, or "0" when the name has no entry. For
                // example, "PrintQR" starts as "false", while a type name missing from
                // DefaultOptionValue starts as "0". Add places it in the unit of work, so the
                // later Local lookup finds it.
                option = Add(new UserOption { UserOptionType_Id = optionType.Id, Inspector_Id = inspector_Id, ValueData = (DefaultOptionValue.ContainsKey(optionTypeName) ? DefaultOptionValue[optionTypeName] : "0"), UserOptionType = optionType });
            }

            // Makes sure every path ends with UserOptionType set, since the type's DataType is
            // read and may be changed below.
            if (option.UserOptionType == null)
            {
                option.UserOptionType = _unitOfWork.DbSet<UserOptionType>().Where(x => x.OptionTypeName == optionTypeName).FirstOrDefault();

                if (option.UserOptionType == null)
                {
                    throw new ApplicationException(string.Format("Не найден тип опции: {0}.", optionTypeName));
                }
            }

            // A missing DataType is set to "bool" on the shared UserOptionType entity. Every
            // option of that type loaded in this context sees the change, and it is saved with the
            // next save of the unit of work.
            if (option.UserOptionType.DataType == null)
            {
                option.UserOptionType.DataType = "bool";
            }

            return option;
        }

        public UserOption GetCurrentUserOption(string optionTypeName)
        {
            // Uses the inspector from Current, so the result depends on who is signed in when the
            // call is made.
            return Get(Current.Inspector.Id, optionTypeName);
        }


        /// <summary>
        /// Goes through Get, so an option that does not yet exist is created first and then
        /// overwritten. The new value only sits on the tracked entity until the caller's unit of
        /// work saves.
        /// </summary>
        public void SetUserOption(long inspector_Id, string optionTypeName, string value)
        {
            var option = Get(inspector_Id, optionTypeName);
            option.ValueData = value;
        }

        public void SetCurrentUserOption(string optionTypeName, string value)
        {
            // Same as SetUserOption, but for the inspector taken from Current.
            SetUserOption(Current.Inspector.Id, optionTypeName, value);
        }

        /// <summary>
        /// Извлечь из xml и расшифровонвать список подразделений
        /// </summary>
        /// <param name="imnsXml">Xml</param>
        /// <returns>Список ИМНС</returns>
        public static List<Imns> GetImns(string imnsXml)
        {
            // Null input returns an empty list instead of throwing.
            var imnss = new List<Imns>();
            if (imnsXml!=null)
            {
                var xdoc = new XmlDocument();
                // A null XmlResolver stops LoadXml from fetching external DTDs or entities
                // referenced by the text.
                xdoc.XmlResolver = null;
                // LoadXml throws XmlException for malformed text, including text that has more
                // than one top-level element.
                xdoc.LoadXml(imnsXml);

                // Fields are matched by position. The i-th Imns element is paired with the i-th
                // ImnsName, ImnsCode and ImnsSubdivisionCode in document order, wherever they
                // appear. If one of these tags occurs fewer times than Imns, Item(i) returns null
                // and reading InnerText throws NullReferenceException.
                for (int i = 0; i < xdoc.GetElementsByTagName("Imns").Count; i++)
                {
                    if (xdoc.GetElementsByTagName("Imns").Item(i).InnerText != null)
                    {
                        imnss.Add(new Imns
                        {
                            ImnsName = xdoc.GetElementsByTagName("ImnsName").Item(i).InnerText,
                            ImnsCode = xdoc.GetElementsByTagName("ImnsCode").Item(i).InnerText,
                            ImnsSubdivisionCode = xdoc.GetElementsByTagName("ImnsSubdivisionCode").Item(i).InnerText,
                        });
                    }
                }
            }
            

            return imnss;
        }

        /// <summary>
        /// Утановить или получить настройку ИФНС для web
        /// </summary>
        /// <param name="inspector_id">id инспектора</param>
        public UserOption GetImnsWeb(long inspector_id)
        {
            // Get creates the "Imnss" option if it is missing, seeded with the empty-string
            // default, and it throws if that option type does not exist.
            var imns = Get(inspector_id, "Imnss");
            if (imns == null)
            {
                imns = Create();
                imns.UserOptionType_Id = 74;
                imns.Inspector_Id = inspector_id;
                imns.ValueData = string.Empty;
                return imns;
            }

            return imns;
        }

        /// <summary>
        /// Установить xml документ с подразделениями
        /// </summary>
        /// <param name="imnsXml">Список подразделений</param>
        /// <returns>Строка xml</returns>
        public static string SetImns(List<Imns> imnsXml)
        {
            // An empty list gives an empty string. A null list throws NullReferenceException when
            // foreach starts.
            string xml = "";
            foreach (var imn in imnsXml)
            {
                // SecurityElement.Escape replaces <, >, &, " and ' with entities, so a name such
                // as "A&B" is written as "A&amp;B" and cannot break the markup. The Imns fragments
                // are joined one after another with no enclosing root element.
                xml += string.Format("<Imns>\r\n\t\t\t\t\t\t\t<ImnsName>{0}</ImnsName>\r\n\t\t\t\t\t\t\t<ImnsCode>{1}</ImnsCode>\r\n\t\t\t\t\t\t\t<ImnsSubdivisionCode>{2}</ImnsSubdivisionCode>\r\n\t\t\t\t\t\t</Imns>",
                    System.Security.SecurityElement.Escape(imn.ImnsName),
                    System.Security.SecurityElement.Escape(imn.ImnsCode),
                    System.Security.SecurityElement.Escape(imn.ImnsSubdivisionCode));
            }
            return xml;
        }

        /// <summary>
        /// Получить значение по умолчанию для опции с типом type
        /// </summary>
        /// <param name="type">Тип опции</param>        
        public string GetDefaultValueForType(string type)
        {
            // Looks up a default by option name. For a name with no entry, SingleOrDefault returns
            // default(KeyValuePair), whose Value is null. For example, "PrintQR" gives "false" and
            // an unknown name gives null. Keys are unique, so Single cannot find two matches.
            return DefaultOptionValue.SingleOrDefault(x => x.Key.Equals(type)).Value;
        }

        /// <summary>
        /// Stores NumberOfAct + 1 as the "NextCheckupNumber" option of the current inspector, but
        /// only when a number is given and the counter already holds a positive value.
        /// </summary>
        public void SetNextNumberOfActOption(int? NumberOfAct)
        {
            if (NumberOfAct.HasValue)
            {
                // A separate unit of work and DAO are used, so SaveChanges here saves only this
                // change and not pending changes in the caller's context. Both are disposed at the
                // end of the block.
                using (var uow = new UnitOfWork(false))
                {
                    var userOptionDAO = new UserOptionDAO(uow);

                    // Unlike GetCurrentUserOption, this reads the inspector through
                    // Current.Inspector_Id.
                    var nextCheckupNumber = userOptionDAO.Get(Current.Inspector_Id, "NextCheckupNumber");

                    long val = 0;
                    // Writes only when the stored value parses as a long greater than zero. For
                    // example, a stored "15" with NumberOfAct 40 becomes "41". A stored "0" or
                    // non-numeric text leaves the value unchanged and nothing is saved, so an
                    // option that Get just created in this unit of work is discarded along with
                    // it.
                    if (nextCheckupNumber != null && long.TryParse(nextCheckupNumber.ValueData, out val) && val>0)
                    {
                        nextCheckupNumber.ValueData = (NumberOfAct.Value + 1).ToString();
                        // Commits the new counter right away, apart from whatever the caller is
                        // doing.
                        uow.SaveChanges();
                    }
                }
            }
        }

        #endregion

    }
}

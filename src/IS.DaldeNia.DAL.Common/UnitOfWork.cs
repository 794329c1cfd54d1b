/*
 * Extends UnitOfWorkBase for the main model. GetMainContext turns a plain SQL Server connection
 * string into an Entity Framework entity connection string and builds a MainContext from it. The
 * constructors only forward their arguments to the base, and AsAdmin builds one from the admin
 * credentials held by Current. GetTableName maps view, DTO and entity types to a table or other
 * database object name, and sends anything it does not list to the base class. spSearchCar packs
 * its id lists into XML strings and calls the car search wrapper on MainContext.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Domain.NSI.Person.Views;
using IS.DaldeNia.Core.Data.Domain.Exam.Views;
using IS.DaldeNia.Core.Data.Domain.WorkOnLine.Views;
using IS.DaldeNia.Core.Data.Domain.Payment.Views;
using IS.DaldeNia.Core.Data.Domain.SpecialDocument.Views;
using IS.DaldeNia.Core.Data.Domain.Stealing.Views;
using IS.DaldeNia.Core.Data.Domain.NSI.CarReferences;
using IS.DaldeNia.Core.Data.DTO.NSI;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using IS.DaldeNia.Platform.Common;
using System.Data.Entity.Core.EntityClient;

namespace IS.DaldeNia.DAL.Common
{
    public class UnitOfWork : UnitOfWorkBase
    {
        protected override MainContextPlatform GetMainContext(string connectionString)
        {
            EntityConnectionStringBuilder builderConnectionString = new EntityConnectionStringBuilder();
            builderConnectionString.Provider = "System.Data.SqlClient";
            builderConnectionString.ProviderConnectionString = connectionString;
            builderConnectionString.Metadata = "res://*/MainModel.csdl|res://*/MainModel.ssdl|res://*/MainModel.msl";

            return new MainContext(builderConnectionString.ToString());
        }

        /// <summary>
        /// Each of these constructors passes its arguments unchanged to the matching UnitOfWorkBase
        /// constructor.
        /// </summary>
        public UnitOfWork(bool enlist = false) : base(enlist) { }

        public UnitOfWork(int commandTimeout) : base(commandTimeout) { }

        public UnitOfWork(string connectionString) : base(connectionString) { }

        /// <summary>
        /// Takes the admin login and password from connectionParams, so this overload always
        /// connects with the admin account. A null connectionParams throws NullReferenceException
        /// while the base arguments are being evaluated.
        /// </summary>
        public UnitOfWork(SqlConnectionParameters connectionParams, bool enlist = false) : base(
           connectionParams.ServerName,
           connectionParams.DatabaseName,
           connectionParams.DbAdminLogin,
           connectionParams.DbAdminPassword, enlist)
        { }

        /// <summary>
        /// Always passes false for enlist. A caller that needs enlistment with explicit credentials
        /// has to use the SqlConnectionParameters overload.
        /// </summary>
        public UnitOfWork(string serverName, string dbName, string login, string password) : base(serverName, dbName, login, password, false) { }

        /// <summary>
        /// Each call returns a new instance built from Current's server, database and admin
        /// credentials, through the four-string constructor, so enlist is false.
        /// </summary>
        public static UnitOfWork AsAdmin()
        {
            return new UnitOfWork(Current.ServerName, Current.DatabaseName, Current.DbAdminLogin, Current.DbAdminPassword);
        }

        /// <summary>
        /// Works through a chain of exact typeof comparisons, and the first match returns. Because
        /// the comparison is exact equality, a subclass of a listed type does not match and goes to
        /// the base implementation. Most branches ask the context for the table of the entity
        /// behind the view, so several views can share one table. The rest return a fixed literal
        /// name that is not taken from the model.
        /// </summary>
        public override string GetTableName<T>()
        {
            #region Core.Data

            // CarView, CarOperationView, PsmRegisterView, SvrRegisterView,
            // AggregateDocumentRegisterView and ShownAggregateDocumentRegisterView all resolve to
            // the CarOperation table.
            if (typeof(T) == typeof(CarView))
            {
                return _context.GetTableName<CarOperation>();
            }

            if (typeof(T) == typeof(CarOperationView))
            {
                return _context.GetTableName<CarOperation>();
            }

            if (typeof(T) == typeof(CarDeregistrationOperationView))
            {
                return _context.GetTableName<CarDeregistrationOperation>();
            }

            if (typeof(T) == typeof(PsmRegisterView))
            {
                return _context.GetTableName<CarOperation>();
            }

            if (typeof(T) == typeof(SvrRegisterView))
            {
                return _context.GetTableName<CarOperation>();
            }

            if (typeof(T) == typeof(AggregateDocumentRegisterView))
            {
                return _context.GetTableName<CarOperation>();
            }

            if (typeof(T) == typeof(ShownAggregateDocumentRegisterView))
            {
                return _context.GetTableName<CarOperation>();
            }

            if (typeof(T) == typeof(AdministrativeViolationView))
            {
                return _context.GetTableName<AdministrativeViolation>();
            }

            if (typeof(T) == typeof(PersonPaymentView))
            {
                return _context.GetTableName<PaymentDocument>();
            }

            if (typeof(T) == typeof(MortgageOperationView))
            {
                return _context.GetTableName<MortgageOperation>();
            }

            if (typeof(T) == typeof(TransitIssuanceView))
            {
                return _context.GetTableName<TransitIssuance>();
            }

            if (typeof(T) == typeof(CheckupOperationView))
            {
                return _context.GetTableName<CheckupRegisteredCarOperation>();
            }

            if (typeof(T) == typeof(LeasingView))
            {
                return _context.GetTableName<Leasing>();
            }

            if (typeof(T) == typeof(AttractionView))
            {
                return _context.GetTableName<AttractionOperation>();
            }

            if (typeof(T) == typeof(AttractionCheckupOperationView))
            {
                return _context.GetTableName<CheckupRegisteredAttractionOperation>();
            }

            if (typeof(T) == typeof(AttractionCheckupOtherInspectorateView))
            {
                return _context.GetTableName<AttractionCheckupOtherInspectorate>();
            }

            if (typeof(T) == typeof(TempRegistrationView))
            {
                return _context.GetTableName<TempRegistrationOperation>();
            }

            if (typeof(T) == typeof(ExamView))
            {
                return _context.GetTableName<Exam>();
            }

            // These literals skip the context lookup. OperationView and Operation both map to the
            // same bracketed dbo name, and PersonView and Person below do the same.
            if (typeof(T) == typeof(OperationView))
            {
                return "[dbo].[OperationSet]";
            }

            if (typeof(T) == typeof(Operation))
            {
                return "[dbo].[OperationSet]";
            }           

            if (typeof(T) == typeof(PersonView))
            {
                return "[dbo].[PersonSet]";
            }            

            if (typeof(T) == typeof(Person))
            {
                return "[dbo].[PersonSet]";
            }

            // The SMEV view maps to the question set table, not to the person table used by the
            // other person types.
            if (typeof(T) == typeof(PersonSmevView))
            {
                return "[dbo].[SMEVQuestionSet]";
            }

            if (typeof(T) == typeof(TimeResolutionOperationView))
            {
                return _context.GetTableName<TimeResolutionIssueOperation>();
            }

            if (typeof(T) == typeof(EPGUCarCheckupStatementView))
            {
                return _context.GetTableName<EPGUCarCheckupStatement>();
            }

            if (typeof(T) == typeof(EPGUCarRegistrationStatementView))
            {
                return _context.GetTableName<EPGUCarRegistrationStatement>();
            }

            if (typeof(T) == typeof(EPGUCertificateIssueStatementView))
            {
                return _context.GetTableName<EPGUCertificateIssueStatement>();
            }

            if (typeof(T) == typeof(EPGUEducationLicenseStatementView))
            {
                return _context.GetTableName<EPGUEducationLicenseStatement>();
            }

            if (typeof(T) == typeof(EPGUMortgageStatementView))
            {
                return _context.GetTableName<EPGUMortgageStatement>();
            }

            if (typeof(T) == typeof(EPGUTempCertificateIssueStatementView))
            {
                return _context.GetTableName<EPGUTempCertificateIssueStatement>();
            }

            if (typeof(T) == typeof(EPGUTimeResolutionIssueStatementView))
            {
                return _context.GetTableName<EPGUTimeResolutionIssueStatement>();
            }

            if (typeof(T) == typeof(EPGUTechnicalEstimationView))
            {
                return _context.GetTableName<EPGUTechnicalEstimation>();
            }

            if (typeof(T) == typeof(EPGUPretentionComissionView))
            {
                return _context.GetTableName<EPGUPretentionComission>();
            }

            if (typeof(T) == typeof(EPGUIssueBlankToManufacturerView))
            {
                return _context.GetTableName<EPGUIssueBlankToManufacturer>();
            }

            if (typeof(T) == typeof(EPGUAttractionStatementView))
            {
                return _context.GetTableName<EPGUAttractionStatement>();
            }

            // Returns a bare name with no schema or brackets. Callers get it exactly as written,
            // unlike the bracketed dbo literals elsewhere.
            if (typeof(T) == typeof(EPGUStatementView))
            {
                return "vwEPGUStatement";
            }

            if (typeof(T) == typeof(EPGUCheckupCarView))
            {
                return _context.GetTableName<EPGUCheckupCar>();
            }

            if (typeof(T) == typeof(GISGMPChargeView))
            {
                return _context.GetTableName<GISGMPCharge>();
            }

            if (typeof(T) == typeof(GISGMPPaymentView))
            {
                return _context.GetTableName<GISGMPPayment>();
            }

            // Returns a fixed name that is not a table set, so callers receive the string
            // unchanged.
            if (typeof(T) == typeof(CarHistoryView))
            {
                return "fnGetCarHistory";
            }

            if (typeof(T) == typeof(EPGUStatementStatusNoteView))
            {
                return _context.GetTableName<EPGUStatementStatusNote>();
            }

            if (typeof(T) == typeof(TaxiView))
            {
                return _context.GetTableName<Taxi>();
            }

            if (typeof(T) == typeof(AdministrativePrescriptionView))
            {
                return _context.GetTableName<AdministrativePrescription>();
            }

            // The ExamView branch above returns first for this type.
            if (typeof(T) == typeof(ExamView))
            {
                return _context.GetTableName<Exam>();
            }

            if (typeof(T) == typeof(ExamineeView))
            {
                return _context.GetTableName<Examinee>();
            }

            if (typeof(T) == typeof(ExamineeExamView))
            {
                return _context.GetTableName<ExamineeExam>();
            }

            if (typeof(T) == typeof(Exam_UserView))
            {
                return _context.GetTableName<Exam_User>();
            }

            if (typeof(T) == typeof(WorkOnLineView))
            {
                return _context.GetTableName<WorkOnLine>();
            }

            if (typeof(T) == typeof(WorkOnLineRaidView))
            {
                return _context.GetTableName<WorkOnLineRaid>();
            }

            if (typeof(T) == typeof(ClaimCheckView))
            {
                return _context.GetTableName<ClaimCheck>();
            }

            if (typeof(T) == typeof(WriteOffActView))
            {
                return _context.GetTableName<WriteOffAct>();
            }

            // This is an entity type, not a view, and it maps to its own table.
            if (typeof(T) == typeof(GISGMPServiceCatalog))
            {
                return _context.GetTableName<GISGMPServiceCatalog>();
            }
                        
            if (typeof(T) == typeof(GuardControlView))
            {
                return _context.GetTableName<GuardControl>();
            }

            if (typeof(T) == typeof(GibddDeprivationView))
            {
                return _context.GetTableName<GibddDeprivation>();
            }

            if (typeof(T) == typeof(ScheduledReportView))
            {
                return _context.GetTableName<ScheduledReport>();
            }

            if (typeof(T) == typeof(CertificationView))
            {
                return _context.GetTableName<Certification>();
            }
            
            // A fixed literal not derived from the type name; it has to match the database object
            // name exactly.
            if (typeof(T) == typeof(TradingSpecialDocumentBlock))
            {
                return "[dbo].[TraidingSpecialDocumentBlockSet]";
            }
            
            if (typeof(T) == typeof(EquipmentView))
            {
                return _context.GetTableName<Equipment>();
            }

            // The USMT deregistration and checkup views reuse the tables already returned for
            // CarDeregistrationOperationView and CheckupOperationView.
            if(typeof(T) == typeof(USMTCarDeregistrationOperationView))
            {
                return _context.GetTableName<CarDeregistrationOperation>();
            }

            if(typeof(T) == typeof(USMTCheckupOperationView))
            {
                return _context.GetTableName<CheckupRegisteredCarOperation>();
            }

            if(typeof(T) == typeof(USMTUnavailableDocumentsView))
            {
                return _context.GetTableName<USMTUnavailableDocuments>();
            }

            if(typeof(T) == typeof(USMTCarRestrictionAboutRegistrationView))
            {
                return _context.GetTableName<USMTCarRestrictionAboutRegistration>();
            }

            if(typeof(T) == typeof(USMTWrittenOrStealingSpecialDocumentView))
            {
                return _context.GetTableName<USMTWrittenOrStealingSpecialDocument>();
            }

            // Scheduled and unscheduled revision views both resolve to the single Revision table.
            if (typeof(T) == typeof(RevisionScheduledView))
            {
                return _context.GetTableName<Revision>();
            }

            if (typeof(T) == typeof(RevisionUnscheduledView))
            {
                return _context.GetTableName<Revision>();
            }

            if (typeof(T) == typeof(RevisionPlanView))
            {
                return _context.GetTableName<RevisionPlan>();
            }

            if (typeof(T) == typeof(PresentmentView))
            {
                return _context.GetTableName<Presentment>();
            }
            if (typeof(T) == typeof(AdministrativeAdmonishmentView))
            {
                return _context.GetTableName<AdministrativeAdmonishment>();
            }

            // The car, equipment and attraction violation views all share the
            // PrescriptionObjectViolation table.
            if (typeof(T) == typeof(ViolationCarView))
            {
                return _context.GetTableName<PrescriptionObjectViolation>();
            }

            if (typeof(T) == typeof(ViolationEquipmentView))
            {
                return _context.GetTableName<PrescriptionObjectViolation>();
            }

            if (typeof(T) == typeof(ViolationAttractionView))
            {
                return _context.GetTableName<PrescriptionObjectViolation>();
            }
            
            // Shares the GibddDeprivation table with GibddDeprivationView.
            if (typeof(T) == typeof(UnitedPersonRestrictionView))
            {
                return _context.GetTableName<GibddDeprivation>();
            }

            if (typeof(T) == typeof(AttractionDeregistrationOperationView))
            {
                return _context.GetTableName<AttractionDeregistrationOperation>();
            }

            if (typeof(T) == typeof(AddMarkRequestView))
            {
                return _context.GetTableName<AddMarkRequest>();
            }

            if(typeof(T) == typeof(CarTypeView))
            {
                return _context.GetTableName<CarType>();
            }

            // The cancel type maps to the FSSPRequestService table, not to a table of its own.
            if(typeof(T) == typeof(FSSPRequestServiceCancel))
            {
                return _context.GetTableName<FSSPRequestService>();
            }

            if (typeof(T) == typeof(GEPSMessageView))
            {
                return _context.GetTableName<GEPSMessage>();
            }

            if (typeof(T) == typeof(SmsMessageView))
            {
                return _context.GetTableName<SmsMessage>();
            }

            // A DTO type is also mapped here, to the QuadcopterCar table.
            if (typeof(T) == typeof(QuadcopterCarDTO))
            {
                return _context.GetTableName<QuadcopterCar>();
            }

            #endregion
            // Any type not matched above falls through to the base class mapping.
            return base.GetTableName<T>();
        }

        #region Core.Data

        /// <summary>
        /// Converts each of the four id lists to an XML string: a null or empty list becomes null,
        /// otherwise every long is turned into a string and the array goes to
        /// XmlHelper.BuildXmlString. For example, markList {5, 12} becomes the array {"5", "12"}
        /// before it is built into XML. All other filters pass through unchanged. selectTop
        /// defaults to 1000000 and searchOnDate defaults to null.
        /// </summary>
        public List<CarView> spSearchCar(
            long? inspectorate_Id,
            DateTime? reportDate,
            string markName,
            List<long> markList,
            List<long> personList,
            List<long> actionTypeList,
            List<long> personGroupList,
            int selectType,
            DateTime? registrationDateFrom,
            DateTime? registrationDateTo,
            DateTime? deregistrationDateFrom,
            DateTime? deregistrationDateTo,
            DateTime? svrDateFrom,
            DateTime? svrDateTo,
            DateTime? checkupDateFrom,
            DateTime? checkupDateTo,
            string grz,
            string svr,
            string psm,
            string color,
            string engineModel,
            string VIN,
            string engineNumber,
            string workNumber,
            string transmissionNumber,
            string mainAxleNumber,
            string personName,
            string personNumber,
            string inn,
            string ogrn,
            int? enginePowerFrom,
            int? enginePowerTo,
            int? issueYearFrom,
            int? issueYearTo,
            bool loadFullArchive,
            string kpp,
            string okatoCode,
            string district,
            DateTime? searchOnDate = null,
            int selectTop = 1000000
            )
        {
            // The cast needs _context to be a MainContext, which is the type GetMainContext
            // creates. For any other context type the as-cast gives null and this call throws
            // NullReferenceException. The arguments are positional and not in this method's own
            // order: selectTop goes between personNumber and inn, and searchOnDate goes before
            // district. Any change on either side must keep the two orders aligned. ToList
            // materializes the result, so the search runs and completes inside this call.
            return (_context as MainContext).spSearchCar(
            inspectorate_Id,
            reportDate,
            markName,
            markList != null && markList.Count > 0
                ? XmlHelper.BuildXmlString(
                    markList.Select(x => x.ToString()).ToArray()
                )
                : null,
            personList != null && personList.Count > 0
                ? XmlHelper.BuildXmlString(
                    personList.Select(x => x.ToString()).ToArray()
                )
                : null,
            actionTypeList != null && actionTypeList.Count > 0
                ? XmlHelper.BuildXmlString(
                    actionTypeList.Select(x => x.ToString()).ToArray()
                )
                : null,
            personGroupList != null && personGroupList.Count > 0
                ? XmlHelper.BuildXmlString(
                    personGroupList.Select(x => x.ToString()).ToArray()
                )
                : null,
            selectType,
            registrationDateFrom,
            registrationDateTo,
            deregistrationDateFrom,
            deregistrationDateTo,
            svrDateFrom,
            svrDateTo,
            checkupDateFrom,
            checkupDateTo,
            grz,
            svr,
            psm,
            color,
            engineModel,
            VIN,
            engineNumber,
            workNumber,
            transmissionNumber,
            mainAxleNumber,
            personName,
            personNumber,
            selectTop,
            inn,
            ogrn,
            enginePowerFrom,
            enginePowerTo,
            issueYearFrom,
            issueYearTo,
            loadFullArchive,
            kpp,
            okatoCode,
            searchOnDate,
            district
            ).ToList();
        }

        #endregion
    }
}

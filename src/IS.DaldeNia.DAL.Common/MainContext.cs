/*
 * Exposes the application's entity types to Entity Framework 6 as sets that can be queried and
 * tracked on one context bound to a connection string, and wraps one database function that
 * searches vehicle records. MainContext builds on MainContextPlatform, which receives the
 * connection string. EF fills each publicly settable DbSet property when an instance is created,
 * so callers query and save through these properties on one change tracker per instance.
 * spSearchCar does not use the sets. It turns its 40 optional filters into typed ObjectParameters,
 * registers the assembly of the CarView result type with the underlying ObjectContext, and
 * executes the function import, returning rows as CarView objects.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Adds the concrete entity sets and a search call on top of the platform context. The cast to
    /// IObjectContextAdapter in spSearchCar depends on the base chain implementing that interface;
    /// if it did not, the cast would throw InvalidCastException at run time rather than failing to
    /// compile.
    /// </summary>
    public class MainContext : MainContextPlatform
    {
        /// <summary>
        /// Only forwards the connection string; no set is assigned here because EF initialises the
        /// DbSet properties while the base is constructed. Each instance holds its own connection
        /// and tracked entities, and an EF context is not thread-safe, so one instance should not
        /// be used from several threads at once.
        /// </summary>
        public MainContext(string connectionString)
            : base(connectionString)
            { }

        // Core data sets
        public DbSet<SubmittedDocumentType> SubmittedDocumentTypeSet { get; set; }
        /// <summary>
        /// Each set is the root for LINQ queries and Add/Remove calls on one entity type. A query
        /// sends SQL only when it is enumerated. Add and Remove only mark entities in this
        /// instance's tracker; nothing is written until SaveChanges runs.
        /// </summary>
        public DbSet<Country> CountrySet { get; set; }
        public DbSet<IdentityDocumentType> IdentityDocumentTypeSet { get; set; }
        public DbSet<Certificate> CertificateSet { get; set; }
        public DbSet<MarkOriginFactory> MarkOriginFactorySet { get; set; }
        public DbSet<MoverType> MoverTypeSet { get; set; }
        public DbSet<CarType> CarTypeSet { get; set; }
        public DbSet<CarName> CarNameSet { get; set; }
        public DbSet<MarkGroup> MarkGroupSet { get; set; }
        public DbSet<Mark> MarkSet { get; set; }
        public DbSet<EngineModel> EngineModelSet { get; set; }
        public DbSet<MarkEngineModel> MarkEngineModelSet { get; set; }
        public DbSet<Osago> OsagoSet { get; set; }
        public DbSet<CarConstraint> CarConstraintSet { get; set; }
        public DbSet<CarConstraintType> CarConstraintTypeSet { get; set; }
        public DbSet<Leasing> LeasingSet { get; set; }
        public DbSet<Category> CategorySet { get; set; }
        public DbSet<MortgagedCar> MortgagedCarSet { get; set; }
        public DbSet<DeregistrationReason> DeregistrationReasonSet { get; set; }
        public DbSet<EducationDocumentType> EducationDocumentTypeSet { get; set; }
        public DbSet<TempRegistrationLeasing> TempRegistrationLeasingSet { get; set; }
        public DbSet<ArticleViolations> ArticleViolationsSet { get; set; }
        public DbSet<PunishmentAbolitionReason> PunishmentAbolitionReasonSet { get; set; }
        public DbSet<AdministrationViolationDecision> AdministrationViolationDecisionSet { get; set; }
        public DbSet<WriteOffType> WriteOffTypeSet { get; set; }
        public DbSet<WriteOffAct> WriteOffActSet { get; set; }
        public DbSet<WriteOffItem> WriteOffItemSet { get; set; }
        public DbSet<Kladr> KladrSet { get; set; }
        public DbSet<Street> StreetSet { get; set; }
        /// <summary>
        /// EF6 does not allow two DbSet properties over the same entity type in one context and
        /// reports an error when the model is built. Each type argument in this list must therefore
        /// appear once, so check the list before adding a set.
        /// </summary>
        public DbSet<MarkOriginFactoryCertificate> MarkOriginFactoryCertificateSet { get; set; }
        public DbSet<OwnershipDocument> OwnershipDocumentSet { get; set; }
        public DbSet<OwnershipDocumentType> OwnershipDocumentTypeSet { get; set; }
        public DbSet<AggregateDocument> AggregateDocumentSet { get; set; }
        public DbSet<AggregateType> AggregateTypeSet { get; set; }
        public DbSet<TempRegistrationOwner> TempRegistrationOwnerSet { get; set; }
        public DbSet<MortgageCompany> MortgageCompanySet { get; set; }
        public DbSet<OriginFactory> OriginFactorySet { get; set; }
        public DbSet<InsuranceCompany> InsuranceCompanySet { get; set; }
        public DbSet<LeasingCompany> LeasingCompanySet { get; set; }
        public DbSet<AggregateDocumentType> AggregateDocumentTypeSet { get; set; }
        public DbSet<ReasonIssued> ReasonIssuedSet { get; set; }
        public DbSet<CertificateSpecialMark> CertificateSpecialMarkSet { get; set; }
        public DbSet<EducationDocument> EducationDocumentSet { get; set; }
        public DbSet<CheckupResult> CheckupResultSet { get; set; }
        public DbSet<LeasingRemoval> LeasingRemovalSet { get; set; }
        public DbSet<MortgageRemoval> MortgageRemovalSet { get; set; }
        public DbSet<CarConstraintRemoval> CarConstraintRemovalSet { get; set; }
        /// <summary>
        /// spSearchCar below also finds cars, but it does not query this set. It runs a database
        /// function and materialises CarView, a type with no set in this class, so its results are
        /// CarView objects, not Car entities loaded through this set.
        /// </summary>
        public DbSet<Car> CarSet { get; set; }
        public DbSet<CarSpecialNote> CarSpecialNoteSet { get; set; }
        public DbSet<Stealing> StealingSet { get; set; }
        public DbSet<ViolationTemplate> ViolationTemplateSet { get; set; }
        public DbSet<EstablishedTemplate> EstablishedTemplateSet { get; set; }
        public DbSet<PunishmentType> PunishmentTypeSet { get; set; }
        public DbSet<TypePerson> TypePersonSet { get; set; }
        public DbSet<ProtocolSolution> ProtocolSolutionSet { get; set; }
        public DbSet<ImnsExport> ImnsExportSet { get; set; }
        public DbSet<ImnsExportType> ImnsExportTypeSet { get; set; }
        public DbSet<StealingSpecialDocument> StealingSpecialDocumentSet { get; set; }
        public DbSet<SetOfParameters> SetOfParametersSet { get; set; }
        public DbSet<AttractionMark> AttractionMarkSet { get; set; }
        public DbSet<AttractionMarkOriginFactory> AttractionMarkOriginFactorySet { get; set; }
        public DbSet<AttractionOriginFactory> AttractionOriginFactorySet { get; set; }
        public DbSet<AttractionCertificate> AttractionCertificateSet { get; set; }
        public DbSet<AttractionCertificateCenter> AttractionCertificateCenterSet { get; set; }
        public DbSet<AttractionDocumentType> AttractionDocumentTypeSet { get; set; }
        public DbSet<AttractionRiskGroup> AttractionRiskGroupSet { get; set; }
        public DbSet<AttractionMarkGroup> AttractionMarkGroupSet { get; set; }
        public DbSet<Attraction> AttractionSet { get; set; }
        public DbSet<AttractionSupplier> AttractionSupplierSet { get; set; }
        public DbSet<AttractionInstallationPosition> AttractionInstallationPositionSet { get; set; }
        public DbSet<Tenant> TenantSet { get; set; }
        public DbSet<Institution> InstitutionSet { get; set; }
        public DbSet<Qualification> QualificationSet { get; set; }
        public DbSet<AttractionPersonal> AttractionPersonalSet { get; set; }
        public DbSet<AttractionEducation> AttractionEducationSet { get; set; }
        public DbSet<ExaminationType> ExaminationTypeSet { get; set; }
        public DbSet<ExaminationOpinion> ExaminationOpinionSet { get; set; }
        public DbSet<Examination> ExaminationSet { get; set; }
        public DbSet<AttractionConstraintRemoval> AttractionConstraintRemovalSet { get; set; }
        public DbSet<AttractionConstraint> AttractionConstraintSet { get; set; }
        public DbSet<AttractionDeregistrationReason> AttractionDeregistrationReasonSet { get; set; }
        public DbSet<AttractionMarkOriginFactoryCertificate> AttractionMarkOriginFactoryCertificateSet { get; set; }
        public DbSet<AutoCompleteType> AutoCompleteTypeSet { get; set; }
        public DbSet<AutoComplete> AutoCompleteSet { get; set; }
        public DbSet<AttractionCheckupResult> AttractionCheckupResultSet { get; set; }
        public DbSet<PhysicalPersonType> PhysicalPersonTypeSet { get; set; }
        public DbSet<CarChangeReason> CarChangeReasonSet { get; set; }
        public DbSet<EducationDocumentCertificateIssueOperation> EducationDocumentCertificateIssueOperationSet { get; set; }
        public DbSet<GibddDeprivation> GibddDeprivationSet { get; set; }
        public DbSet<FSSPReply> FSSPReplySet { get; set; }
        public DbSet<FSSPRequest> FSSPRequestSet { get; set; }
        public DbSet<FSSPReplyCar> FSSPReplyCarSet { get; set; }
        public DbSet<FSSPReplyItem> FSSPReplyItemSet { get; set; }
        public DbSet<FSSPRequestItem> FSSPRequestItemSet { get; set; }
        public DbSet<Exam> ExamSet { get; set; }
        /// <summary>
        /// All sets on one instance share its identity map. The same key read by two different
        /// queries yields the same object. By default, a later query does not overwrite property
        /// values that are already tracked for that object.
        /// </summary>
        public DbSet<Examinee> ExamineeSet { get; set; }
        public DbSet<TypeExam> TypeExamSet { get; set; }
        public DbSet<ExamineeExam> ExamineeExamSet { get; set; }
        public DbSet<TradingSpecialDocumentBlock> TradingSpecialDocumentBlockSet { get; set; }
        public DbSet<CityDistrict> CityDistrictSet { get; set; }
        public DbSet<JuridicalPersonType> JuridicalPersonTypeSet { get; set; }
        public DbSet<EPGUCarRegistrationStatement> EPGUCarRegistrationStatementSet { get; set; }
        public DbSet<EPGUMortgageStatement> EPGUMortgageStatementSet { get; set; }
        public DbSet<EPGUMortgagedCar> EPGUMortgagedCarSet { get; set; }
        public DbSet<EPGUEducationDocument> EPGUEducationDocumentSet { get; set; }
        public DbSet<EPGUCertificateIssueStatement> EPGUCertificateIssueStatementSet { get; set; }
        public DbSet<EPGUTimeResolutionIssueStatement> EPGUTimeResolutionIssueStatementSet { get; set; }
        public DbSet<EPGUPhotocopy> EPGUPhotocopySet { get; set; }
        public DbSet<EPGUCarCheckupStatement> EPGUCarCheckupStatementSet { get; set; }
        public DbSet<EPGUEducationInfo> EPGUEducationInfoSet { get; set; }
        public DbSet<EPGUEducationLicenseStatement> EPGUEducationLicenseStatementSet { get; set; }
        public DbSet<GISGMPPayment> GISGMPPaymentSet { get; set; }
        public DbSet<GISGMPCharge> GISGMPChargeSet { get; set; }
        public DbSet<GISGMPQuittance> GISGMPQuittanceSet { get; set; }
        public DbSet<EPGUStatementStatus> EPGUStatementStatusSet { get; set; }
        public DbSet<EPGUStatementStatusType> EPGUStatementStatusTypeSet { get; set; }
        public DbSet<UpdateFile> UpdateFileSet { get; set; }
        public DbSet<TransferedFile> TransferedFileSet { get; set; }
        public DbSet<EPGUOwnershipDocument> EPGUOwnershipDocumentSet { get; set; }
        public DbSet<RuralSettlement> RuralSettlementSet { get; set; }
        public DbSet<CertificateFinally> CertificateFinallySet { get; set; }
        public DbSet<Explanation> ExplanationSet { get; set; }
        public DbSet<Consider> ConsiderSet { get; set; }
        /// <summary>
        /// A query from any set that uses AsNoTracking skips the tracker. Entities read that way
        /// are not saved by SaveChanges unless they are attached to the context again.
        /// </summary>
        public DbSet<SMEVQuestion> SMEVQuestionSet { get; set; }
        public DbSet<EPGUServiceType> EPGUServiceTypeSet { get; set; }
        public DbSet<EPGUCheckupCar> EPGUCheckupCarSet { get; set; }
        public DbSet<EPGUStatementStatusNote> EPGUStatementStatusNoteSet { get; set; }
        public DbSet<EPGUAggregateDocument> EPGUAggregateDocumentSet { get; set; }
        public DbSet<EPGUTechnicalEstimation> EPGUTechnicalEstimationSet { get; set; }
        public DbSet<EPGUOwnershipLegalityDocument> EPGUOwnershipLegalityDocumentSet { get; set; }
        public DbSet<EPGUPretentionComission> EPGUPretentionComissionSet { get; set; }
        public DbSet<EPGUOwnershipComissionDocument> EPGUOwnershipComissionDocumentSet { get; set; }
        public DbSet<EPGUMortgageStopDocument> EPGUMortgageStopDocumentSet { get; set; }
        public DbSet<CheckupResultForNote> CheckupResultForNoteSet { get; set; }
        public DbSet<QRCode> QRCodeSet { get; set; }
        public DbSet<EPGUCheckupTrakMash> EPGUCheckupTrakMashSet { get; set; }
        public DbSet<WorkOnLine> WorkOnLineSet { get; set; }
        public DbSet<ClaimCheck> ClaimCheckSet { get; set; }
        public DbSet<DataForAnalyticalPanel> DataForAnalyticalPanelSet { get; set; }
        public DbSet<EPGUOfficeWork> EPGUOfficeWorkSet { get; set; }
        public DbSet<GISGMPServiceCatalog> GISGMPServiceCatalogSet { get; set; }
        public DbSet<GISGMPServiceCatalogParameters> GISGMPServiceCatalogParametersSet { get; set; }
        public DbSet<FSSPReplyUtm> FSSPReplyUtmSet { get; set; }
        public DbSet<UTMLimitationByFSSP> UTMLimitationByFSSPSet { get; set; }
        public DbSet<AccidentType> AccidentTypeSet { get; set; }
        /// <summary>
        /// A single SaveChanges call writes pending changes from every set on this instance
        /// together, and by default it wraps them in one transaction. If one statement fails, the
        /// whole batch is rolled back.
        /// </summary>
        public DbSet<Accident> AccidentSet { get; set; }
        public DbSet<EducationalInstitutionType> EducationalInstitutionTypeSet { get; set; }
        public DbSet<EducationalInstitution> EducationalInstitutionSet { get; set; }
        public DbSet<CheckupSchedule> CheckupScheduleSet { get; set; }
        public DbSet<GuardControl> GuardControlSet { get; set; }
        public DbSet<SurrenderedGrz> SurrenderedGrzSet { get; set; }
        public DbSet<SurrenderedGrzWriteOffAct> SurrenderedGrzWriteOffActSet { get; set; }
        public DbSet<FSSPRequestItemCar> FSSPRequestItemCarSet { get; set; }
        public DbSet<ScheduledReport> ScheduledReportSet { get; set; }
        public DbSet<ScheduledReportType> ScheduledReportTypeSet { get; set; }
        public DbSet<EPGUIssueBlankToManufacturer> EPGUIssueBlankToManufacturerSet { get; set; }
        public DbSet<WorkOnLineRaidEventType> WorkOnLineRaidEventTypeSet { get; set; }
        public DbSet<WorkOnLineRaid> WorkOnLineRaidSet { get; set; }
        public DbSet<WorkOnLineRaidOtherInspector> WorkOnLineRaidOtherInspectorSet { get; set; }
        public DbSet<WorkOnLineViolationType> WorkOnLineViolationTypeSet { get; set; }
        public DbSet<PercentDiscountType> PercentDiscountTypeSet { get; set; }
        public DbSet<House> HouseSet { get; set; }
        public DbSet<FSSPRequestService> FSSPRequestServiceSet { get; set; }
        public DbSet<ExamClientInspector> ExamClientInspectorSet { get; set; }
        public DbSet<Exam_ExamClient> Exam_ExamClientSet { get; set; }
        public DbSet<Exam_Role> Exam_RoleSet { get; set; }
        public DbSet<Exam_User> Exam_UserSet { get; set; }
        public DbSet<EquipmentType> EquipmentTypeSet { get; set; }
        public DbSet<Certification> CertificationSet { get; set; }
        public DbSet<FSSPResolutionSPI> FSSPResolutionSPISet { get; set; }
        public DbSet<EquipmentRenter> EquipmentRenterSet { get; set; }
        public DbSet<EquipmentMarkOriginFactoryCertificate> EquipmentMarkOriginFactoryCertificateSet { get; set; }
        public DbSet<EquipmentMarkOriginFactory> EquipmentMarkOriginFactorySet { get; set; }
        public DbSet<EquipmentCertificateCenter> EquipmentCertificateCenterSet { get; set; }
        public DbSet<EquipmentCertificate> EquipmentCertificateSet { get; set; }
        public DbSet<EquipmentOriginFactory> EquipmentOriginFactorySet { get; set; }
        public DbSet<EquipmentMark> EquipmentMarkSet { get; set; }
        public DbSet<EquipmentMarkGroup> EquipmentMarkGroupSet { get; set; }
        public DbSet<Equipment> EquipmentSet { get; set; }
        public DbSet<FSSPRequestServiceCancel> FSSPRequestServiceCancelSet { get; set; }
        public DbSet<FSSPRequestServiceReciepient> FSSPRequestServiceReciepientSet { get; set; }
        public DbSet<MFC> MFCSet { get; set; }
        public DbSet<EPGUDocumentChangePersonalData> EPGUDocumentChangePersonalDataSet { get; set; }
        /// <summary>
        /// Remove only marks an entity for deletion. If other rows still reference it through
        /// foreign keys, SaveChanges fails unless the model cascades the delete or the dependents
        /// are removed first.
        /// </summary>
        public DbSet<EPGUPaymentGosTax> EPGUPaymentGosTaxSet { get; set; }
        public DbSet<UserOption> UserOptionSet { get; set; }
        public DbSet<UserOptionType> UserOptionTypeSet { get; set; }
        public DbSet<QRCodeCategory> QRCodeCategorySet { get; set; }
        public DbSet<UserSettingType> UserSettingTypeSet { get; set; }
        public DbSet<UserSetting> UserSettingSet { get; set; }
        public DbSet<RevisionFoundation> RevisionFoundationSet { get; set; }
        public DbSet<RevisionLaw> RevisionLawSet { get; set; }
        public DbSet<RevisionNotificationType> RevisionNotificationTypeSet { get; set; }
        public DbSet<RevisionPersonType> RevisionPersonTypeSet { get; set; }
        public DbSet<RevisionRegisterState> RevisionRegisterStateSet { get; set; }
        public DbSet<RevisionResult> RevisionResultSet { get; set; }
        public DbSet<Revision> RevisionSet { get; set; }
        public DbSet<RevisionType> RevisionTypeSet { get; set; }
        public DbSet<RevisionViolation> RevisionViolationSet { get; set; }
        public DbSet<RevisionPlan> RevisionPlanSet { get; set; }
        public DbSet<CarConstraintRegister> CarConstraintRegisterSet { get; set; }
        public DbSet<Report> ReportSet { get; set; }
        public DbSet<ExamineeEducationDocument> ExamineeEducationDocumentSet { get; set; }
        public DbSet<CarConstraintCarConstraintType> CarConstraintCarConstraintTypeSet { get; set; }
        public DbSet<EPGUStatementStatusNoteType> EPGUStatementStatusNoteTypeSet { get; set; }
        public DbSet<SlotsSchedule> SlotsScheduleSet { get; set; }
        public DbSet<SlotServiceType> SlotServiceTypeSet { get; set; }
        public DbSet<EPGURemovedAggregate> EPGURemovedAggregateSet { get; set; }
        public DbSet<PresentmentType> PresentmentTypeSet { get; set; }
        public DbSet<PresentmentObjectViolation> PresentmentObjectViolationSet { get; set; }
        public DbSet<ViolationType> ViolationTypeSet { get; set; }
        public DbSet<AdmonishmentViolationStatus> AdmonishmentViolationStatusSet { get; set; }
        public DbSet<AdmonishmentObjectViolation> AdmonishmentObjectViolationSet { get; set; }
        public DbSet<ImportData> ImportDataSet { get; set; }
        /// <summary>
        /// The model behind this long list is built on first use and then reused. The first
        /// instance created in a process pays that cost; later instances are cheaper.
        /// </summary>
        public DbSet<AnalyticalData> AnalyticalDataSet { get; set; }
        public DbSet<PrescriptionObjectViolation> PrescriptionObjectViolationSet { get; set; }
        public DbSet<TypeMachinery> TypeMachinerySet { get; set; }
        public DbSet<AccidentHarmHealthType> AccidentHarmHealthTypeSet { get; set; }
        public DbSet<PotentialBiomechanicalRiskType> PotentialBiomechanicalRiskTypeSet { get; set; }
        public DbSet<RegisterRequestCache> RegisterRequestCacheSet { get; set; }
        public DbSet<EPGUMail> EPGUMailSet { get; set; }
        public DbSet<JuridicalPersonOrganizationType> JuridicalPersonOrganizationTypeSet { get; set; }
        public DbSet<RevisionEfficiencyEstimation> RevisionEfficiencyEstimationSet { get; set; }
        public DbSet<AttractionSuspension> AttractionSuspensionSet { get; set; }
        public DbSet<AttractionTechnicalCheckup> AttractionTechnicalCheckupSet { get; set; }
        public DbSet<EPGUAttractionStatement> EPGUAttractionStatementSet { get; set; }
        public DbSet<AdministrativeAdmonishmentStatementTemplate> AdministrativeAdmonishmentStatementTemplateSet { get; set; }
        public DbSet<AdministrativeAdmonishmentDispatchMethod> AdministrativeAdmonishmentDispatchMethodSet { get; set; }
        public DbSet<GISGMPRefund> GISGMPRefundSet { get; set; }
        public DbSet<FileExchangeMessage> FileExchangeMessageSet { get; set; }
        public DbSet<FileExchange> FileExchangeSet { get; set; }
        public DbSet<FileExchangeMessageInspectorRecipient> FileExchangeMessageInspectorRecipientSet { get; set; }
        public DbSet<EPGUServiceGroup> EPGUServiceGroupSet { get; set; }
        public DbSet<GISGMPSentCharge> GISGMPSentChargeSet { get; set; }
        public DbSet<GISGMPFieldNumber> GISGMPFieldNumberSet { get; set; }
        public DbSet<GISGMPSentRefund> GISGMPSentRefundSet { get; set; }
        public DbSet<SpecialProductionRequest> SpecialProductionRequestSet { get; set; }
        public DbSet<SpecialProductionRequestBlock> SpecialProductionRequestBlockSet { get; set; }
        public DbSet<SpecialProductionRequestStatusType> SpecialProductionRequestStatusTypeSet { get; set; }
        public DbSet<SpecialProductionRequestStatus> SpecialProductionRequestStatusSet { get; set; }
        public DbSet<AddMarkRequest> AddMarkRequestSet { get; set; }
        public DbSet<AddMarkRequestStatus> AddMarkRequestStatusSet { get; set; }
        public DbSet<AddMarkRequestStatusType> AddMarkRequestStatusTypeSet { get; set; }
        public DbSet<ExamStatus> ExamStatusSet { get; set; }
        public DbSet<CarTaxRate> CarTaxRateSet { get; set; }
        public DbSet<ReportTemplate> ReportTemplateSet { get; set; }
        public DbSet<ReportTemplateFile> ReportTemplateFileSet { get; set; }
        public DbSet<ReportTemplateExcel> ReportTemplateExcelSet { get; set; }
        public DbSet<ReportRegister> ReportRegisterSet { get; set; }
        public DbSet<ReportRegisterAccess> ReportRegisterAccessSet { get; set; }
        public DbSet<ReportInspectorate> ReportInspectorateSet { get; set; }
        public DbSet<ReportInspectorateExcel> ReportInspectorateExcelSet { get; set; }
        public DbSet<EPGUTempEducationDocument> EPGUTempEducationDocumentSet { get; set; }
        public DbSet<EPGUTempCertificateIssueStatement> EPGUTempCertificateIssueStatementSet { get; set; }
        /// <summary>
        /// Local on any set returns only the entities this instance already tracks, including added
        /// ones not yet saved, and runs no database query.
        /// </summary>
        public DbSet<ERPPlanRegular> ERPPlanRegularSet { get; set; }
        public DbSet<ERPPlanRegularViolation> ERPPlanRegularViolationSet { get; set; }
        public DbSet<ERPUPlanRegular> ERPUPlanRegularSet { get; set; }
        public DbSet<EcisIdentityDocumentType> EcisIdentityDocumentTypeSet { get; set; }
        public DbSet<Abbreviation> AbbreviationSet { get; set; }
        public DbSet<RevisionOfficialPersonType> RevisionOfficialPersonTypeSet { get; set; }
        public DbSet<RevisionOfficialPerson> RevisionOfficialPersonSet { get; set; }
        public DbSet<RevisionReasonType> RevisionReasonTypeSet { get; set; }
        public DbSet<RevisionReason> RevisionReasonSet { get; set; }
        public DbSet<RevisionAddressType> RevisionAddressTypeSet { get; set; }
        public DbSet<RevisionObjectType> RevisionObjectTypeSet { get; set; }
        public DbSet<RevisionViolationType> RevisionViolationTypeSet { get; set; }
        public DbSet<RevisionViolationPrecept> RevisionViolationPreceptSet { get; set; }
        public DbSet<RevisionRepresentativeType> RevisionRepresentativeTypeSet { get; set; }
        public DbSet<RevisionRepresentative> RevisionRepresentativeSet { get; set; }
        public DbSet<GEPSMessage> GEPSMessageSet { get; set; }
        public DbSet<GEPSTemplate> GEPSTemplateSet { get; set; }
        public DbSet<GEPSTemplateParam> GEPSTemplateParamSet { get; set; }
        public DbSet<PunishmentWordingType> PunishmentWordingTypeSet { get; set; }
        public DbSet<SendItemImns> SendItemImnsSet { get; set; }
        public DbSet<SendFileImns> SendFileImnsSet { get; set; }
        public DbSet<GASUReport> GASUReportSet { get; set; }

        /// <summary>
        /// Заявление на регистрацию т/с
        /// </summary>
        public DbSet<EPGURegistrationCar> EPGURegistrationCarSet { get; set; }

        /// <summary>
        /// Район
        /// </summary>
        public DbSet<District> DistrictSet { get; set; }

        /// <summary>
        /// When an entity with a database-generated key is added to a set, its key stays at the
        /// default until SaveChanges returns; EF then copies the generated value back onto the
        /// object.
        /// </summary>
        public DbSet<EPGUCarRegistrationPayment> EPGUCarRegistrationPaymentSet { get; set; }
        public DbSet<EPGUCarCheckupPayment> EPGUCarCheckupPaymentSet { get; set; }
        public DbSet<EPGUCertificateIssuePayment> EPGUCertificateIssuePaymentSet { get; set; }
        public DbSet<BusinessCalendar> BusinessCalendarSet { get; set; }
        public DbSet<DayType> DayTypeSet { get; set; }
        public DbSet<EPGUAttractionDocument> EPGUAttractionDocumentSet { get; set; }
        public DbSet<EPGUIssueBlankToManufacturerPSM> EPGUIssueBlankToManufacturerPSMSet { get; set; }
        public DbSet<AttractionOwner> AttractionOwnerSet { get; set; }
        public DbSet<AttractionSuspensionReason> AttractionSuspensionReasonSet { get; set; }
        public DbSet<StandardDaysService> StandardDaysServiceSet { get; set; }
        public DbSet<OsagoAttraction> OsagoAttractionSet { get; set; }
        public DbSet<GibddDeprivationArticle> GibddDeprivationArticleSet { get; set; }
        public DbSet<GEPSAdapterType> GEPSAdapterTypeSet { get; set; }
        public DbSet<SmsMessage> SmsMessageSet { get; set; }
        public DbSet<OdopmMessage> OdopmMessageSet { get; set; }
        public DbSet<AttractionInstallationPositionType> AttractionInstallationPositionTypeSet { get; set; }
        public DbSet<TaskGtn> TaskGtnSet { get; set; }
        public DbSet<TaskStatusType> TaskStatusTypeSet { get; set; }
        public DbSet<TaskGtnStatus> TaskGtnStatusSet { get; set; }
        public DbSet<CarDeparture> CarDepartureSet { get; set; }
        public DbSet<CarArrival> CarArrivalSet { get; set; }
        public DbSet<AdministrativeNotification> AdministrativeNotificationSet { get; set; }
        public DbSet<IntegrationLog> IntegrationLogSet { get; set; }
        public DbSet<BIC> BICSet { get; set; }
        public DbSet<EcisExport> EcisExportSet { get; set; }
        public DbSet<RegionDistrict> RegionDistrictSet { get; set; }
        public DbSet<EPGUVerificationAct> EPGUVerificationActSet { get; set; }
        public DbSet<PreventionNotice> PreventionNoticeSet { get; set; }
        public DbSet<EngineType> EngineTypeSet { get; set; }
        public DbSet<QuadcopterFile> QuadcopterFileSet { get; set; }
        public DbSet<QuadcopterCar> QuadcopterCarSet { get; set; }
        public DbSet<SchedulePlace> SchedulePlaceSet { get; set; }
        public DbSet<QueryCarByOwner> QueryCarByOwnerSet { get; set; }
        public DbSet<QueryCarByOwnerCar> QueryCarByOwnerCarSet { get; set; }
        public DbSet<ApiRole> ApiRoleSet { get; set; }
        public DbSet<ApiUserRole> ApiUserRoleSet { get; set; }
        public DbSet<ApiUser> ApiUserSet { get; set; }
        public DbSet<ApiLog> ApiLogSet { get; set; }
        public DbSet<ProtocolSupplementTemplate> ProtocolSupplementTemplateSet { get; set; }
        public DbSet<EPGUTextMessage> EPGUTextMessageSet { get; set; }
        public DbSet<EPGUSentStatement> EPGUSentStatementSet { get; set; }
        public DbSet<DesignatedLifeTimeUnitType> DesignatedLifeTimeUnitTypeSet { get; set; }
        public DbSet<EPGUCarCheckupStatementResult> EPGUCarCheckupStatementResultSet { get; set; }
        /// <summary>
        /// Last entity set. spSearchCar below goes through the ObjectContext that wraps this same
        /// context, so it uses the same connection and joins any transaction the caller has opened
        /// on Database.
        /// </summary>
        public DbSet<EPGUCheckupCarResult> EPGUCheckupCarResultSet { get; set; }


        /// <summary>
        /// Runs the spSearchCar function import and returns its rows as CarView objects. Every
        /// argument is optional. Each is wrapped in an ObjectParameter whose name must match the
        /// import's parameter; the parameter carries the value when one is given, or only a CLR
        /// type when it is null, so the function receives a typed null. Nothing is validated or
        /// combined here: ranges, limits and list formats reach the function unchanged. The method
        /// is virtual, so a derived context can replace the database call.
        /// </summary>
        public virtual ObjectResult<CarView> spSearchCar(long? inspectorate_Id, System.DateTime? operationDate, string markName, string markList, string personList, string activityTypeList, string personGroupList, int? selectType, System.DateTime? registrationDateFrom, System.DateTime? registrationDateTo, System.DateTime? deregistrationDateFrom, System.DateTime? deregistrationDateTo, System.DateTime? svrDateFrom, System.DateTime? svrDateTo, System.DateTime? checkupDateFrom, System.DateTime? checkupDateTo, string grz, string svr, string psm, string color, string engineModel, string vIN, string engineNumber, string workNumber, string transmissionNumber, string mainAxleNumber, string personName, string personNumber, int? selectTop, string inn, string ogrn, int? enginePowerFrom, int? enginePowerTo, int? issueYearFrom, int? issueYearTo, bool? loadFullArchive, string kpp, string okatoCode, System.DateTime? searchOnDate, string district)
        {
            ((IObjectContextAdapter)this).ObjectContext.MetadataWorkspace.LoadFromAssembly(typeof(CarView).Assembly);
    
            // The assembly load just above registers CarView's assembly with the ObjectContext's
            // object-space metadata, which ExecuteFunction<CarView> needs to map result columns
            // onto that type; it runs on every call. Example of the value-type rule:
            // inspectorate_Id = 7 gives ObjectParameter("Inspectorate_Id", 7L) typed long, while
            // null gives ObjectParameter("Inspectorate_Id", typeof(long)) with a null Value, so
            // the parameter is still sent, as a typed null.
            var inspectorate_IdParameter = inspectorate_Id.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Inspectorate_Id", inspectorate_Id) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Inspectorate_Id", typeof(long));
    
            // The type given for the null case must agree with the parameter's type in the
            // function import. EF compares each ObjectParameter's type with the import when the
            // function executes and throws on a mismatch.
            var operationDateParameter = operationDate.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("OperationDate", operationDate) :
                new System.Data.Entity.Core.Objects.ObjectParameter("OperationDate", typeof(System.DateTime));
    
            // String filters test for null, not emptiness. markName = "" is sent as an empty
            // string, while null is sent as a typed null, and the function may treat the two
            // differently. Any turning of blank input into null has to happen before this call.
            var markNameParameter = markName != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("MarkName", markName) :
                new System.Data.Entity.Core.Objects.ObjectParameter("MarkName", typeof(string));
    
            // MarkList, PersonList, ActivityTypeList and PersonGroupList are each a single string.
            // Any separator or format inside them is neither parsed nor checked here, so it must
            // already match what the function expects.
            var markListParameter = markList != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("MarkList", markList) :
                new System.Data.Entity.Core.Objects.ObjectParameter("MarkList", typeof(string));
    
            var personListParameter = personList != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonList", personList) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonList", typeof(string));
    
            var activityTypeListParameter = activityTypeList != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("ActivityTypeList", activityTypeList) :
                new System.Data.Entity.Core.Objects.ObjectParameter("ActivityTypeList", typeof(string));
    
            var personGroupListParameter = personGroupList != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonGroupList", personGroupList) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonGroupList", typeof(string));
    
            // SelectType is forwarded as an int with no range check. An unknown value reaches the
            // function unchanged, and the function alone decides which values mean something.
            var selectTypeParameter = selectType.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SelectType", selectType) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SelectType", typeof(int));
    
            // Date bounds come in From/To pairs for registration, deregistration, Svr and checkup.
            // The method does not check that From is earlier than To and does not fill a missing
            // bound. A reversed pair is passed as given, and one bound may be null while the other
            // is set.
            var registrationDateFromParameter = registrationDateFrom.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("RegistrationDateFrom", registrationDateFrom) :
                new System.Data.Entity.Core.Objects.ObjectParameter("RegistrationDateFrom", typeof(System.DateTime));
    
            var registrationDateToParameter = registrationDateTo.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("RegistrationDateTo", registrationDateTo) :
                new System.Data.Entity.Core.Objects.ObjectParameter("RegistrationDateTo", typeof(System.DateTime));
    
            var deregistrationDateFromParameter = deregistrationDateFrom.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DeregistrationDateFrom", deregistrationDateFrom) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DeregistrationDateFrom", typeof(System.DateTime));
    
            var deregistrationDateToParameter = deregistrationDateTo.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DeregistrationDateTo", deregistrationDateTo) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DeregistrationDateTo", typeof(System.DateTime));
    
            var svrDateFromParameter = svrDateFrom.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SvrDateFrom", svrDateFrom) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SvrDateFrom", typeof(System.DateTime));
    
            var svrDateToParameter = svrDateTo.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SvrDateTo", svrDateTo) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SvrDateTo", typeof(System.DateTime));
    
            var checkupDateFromParameter = checkupDateFrom.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CheckupDateFrom", checkupDateFrom) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CheckupDateFrom", typeof(System.DateTime));
    
            var checkupDateToParameter = checkupDateTo.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CheckupDateTo", checkupDateTo) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CheckupDateTo", typeof(System.DateTime));
    
            // Grz through PersonNumber are free-text values passed verbatim. No trimming, case
            // change or wildcard handling is applied here, so any partial matching comes only from
            // the function.
            var grzParameter = grz != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Grz", grz) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Grz", typeof(string));
    
            var svrParameter = svr != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Svr", svr) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Svr", typeof(string));
    
            var psmParameter = psm != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Psm", psm) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Psm", typeof(string));
    
            var colorParameter = color != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Color", color) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Color", typeof(string));
    
            var engineModelParameter = engineModel != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("EngineModel", engineModel) :
                new System.Data.Entity.Core.Objects.ObjectParameter("EngineModel", typeof(string));
    
            var vINParameter = vIN != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("VIN", vIN) :
                new System.Data.Entity.Core.Objects.ObjectParameter("VIN", typeof(string));
    
            // EngineNumber, WorkNumber, TransmissionNumber and MainAxleNumber are separate
            // parameters. A value meant to match any of them has to be passed to each one by the
            // caller.
            var engineNumberParameter = engineNumber != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("EngineNumber", engineNumber) :
                new System.Data.Entity.Core.Objects.ObjectParameter("EngineNumber", typeof(string));
    
            var workNumberParameter = workNumber != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("WorkNumber", workNumber) :
                new System.Data.Entity.Core.Objects.ObjectParameter("WorkNumber", typeof(string));
    
            var transmissionNumberParameter = transmissionNumber != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TransmissionNumber", transmissionNumber) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TransmissionNumber", typeof(string));
    
            var mainAxleNumberParameter = mainAxleNumber != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("MainAxleNumber", mainAxleNumber) :
                new System.Data.Entity.Core.Objects.ObjectParameter("MainAxleNumber", typeof(string));
    
            // PersonName and PersonNumber are sent as separate strings. Nothing here splits a full
            // name or relates these values to PersonList.
            var personNameParameter = personName != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonName", personName) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonName", typeof(string));
    
            var personNumberParameter = personNumber != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonNumber", personNumber) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PersonNumber", typeof(string));
    
            // SelectTop is forwarded unchanged. Zero, negative and null values are not replaced
            // here, so any row limit is applied only by the function.
            var selectTopParameter = selectTop.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SelectTop", selectTop) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SelectTop", typeof(int));
    
            // Inn, Ogrn and, further down, Kpp and OkatoCode are strings, so leading zeros are
            // kept. They are not checked for length or digits before the call.
            var innParameter = inn != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Inn", inn) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Inn", typeof(string));
    
            var ogrnParameter = ogrn != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Ogrn", ogrn) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Ogrn", typeof(string));
    
            // The EnginePower and IssueYear bounds are ints under the same typed-null rule, with
            // no check that From is not greater than To.
            var enginePowerFromParameter = enginePowerFrom.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("EnginePowerFrom", enginePowerFrom) :
                new System.Data.Entity.Core.Objects.ObjectParameter("EnginePowerFrom", typeof(int));
    
            var enginePowerToParameter = enginePowerTo.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("EnginePowerTo", enginePowerTo) :
                new System.Data.Entity.Core.Objects.ObjectParameter("EnginePowerTo", typeof(int));
    
            var issueYearFromParameter = issueYearFrom.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IssueYearFrom", issueYearFrom) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IssueYearFrom", typeof(int));
    
            var issueYearToParameter = issueYearTo.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IssueYearTo", issueYearTo) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IssueYearTo", typeof(int));
    
            // LoadFullArchive has three states: true, false, or a typed bool null when it is not
            // given. Null is not turned into false here, so the function can tell "not given" from
            // false.
            var loadFullArchiveParameter = loadFullArchive.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("LoadFullArchive", loadFullArchive) :
                new System.Data.Entity.Core.Objects.ObjectParameter("LoadFullArchive", typeof(bool));
    
            var kppParameter = kpp != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Kpp", kpp) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Kpp", typeof(string));
    
            var okatoCodeParameter = okatoCode != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("OkatoCode", okatoCode) :
                new System.Data.Entity.Core.Objects.ObjectParameter("OkatoCode", typeof(string));

            // SearchOnDate is separate from the From/To pairs. Nothing here reconciles it with
            // them; a caller may pass both, and the function decides how they combine.
            var searchOnDateParameter = searchOnDate.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SearchOnDate", searchOnDate) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SearchOnDate", typeof(System.DateTime));

            // District is the last of the 40 parameters. Adding a filter needs a new method
            // argument, a matching ObjectParameter built here, an entry in the ExecuteFunction
            // list below, and a parameter with the same name and type in the function import.
            var districtParameter = district != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("District", district) :
                new System.Data.Entity.Core.Objects.ObjectParameter("District", typeof(string));

            // With an unqualified name, ExecuteFunction resolves spSearchCar in the model's
            // default container and runs the command during this call. The returned ObjectResult
            // reads rows from the open reader, can be enumerated only once, and holds the reader
            // until it is fully read or disposed. Callers that need the rows twice should copy
            // them into a list first.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<CarView>("spSearchCar", inspectorate_IdParameter, operationDateParameter, markNameParameter, markListParameter, personListParameter, activityTypeListParameter, personGroupListParameter, selectTypeParameter, registrationDateFromParameter, registrationDateToParameter, deregistrationDateFromParameter, deregistrationDateToParameter, svrDateFromParameter, svrDateToParameter, checkupDateFromParameter, checkupDateToParameter, grzParameter, svrParameter, psmParameter, colorParameter, engineModelParameter, vINParameter, engineNumberParameter, workNumberParameter, transmissionNumberParameter, mainAxleNumberParameter, personNameParameter, personNumberParameter, selectTopParameter, innParameter, ogrnParameter, enginePowerFromParameter, enginePowerToParameter, issueYearFromParameter, issueYearToParameter, loadFullArchiveParameter, kppParameter, okatoCodeParameter, searchOnDateParameter, districtParameter);
        }
    }
}

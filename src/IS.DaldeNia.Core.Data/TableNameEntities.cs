/*
 * Declares entity types that carry no members of their own; they exist to be named by type in
 * table-name mapping. The Operation subclasses get all their members from Operation, and most of
 * the rest from DomainObject. A few classes derive from nothing, so they lack DomainObject's
 * members and can't be used where a DomainObject is required. Because the code that maps these
 * types refers to them by type, renaming or moving a class here also needs that code changed.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    // Виды операций (таблицы OperationSet_<Имя>), названные в UnitOfWork.GetTableName и LogTableMapper
    public class AdministrativeAdmonishment : Operation { }
    public class AdministrativePrescription : Operation { }
    public class AdministrativeViolation : Operation { }
    public class AttractionCheckupOtherInspectorate : Operation { }
    public class AttractionDeregistrationOperation : Operation { }
    public class AttractionIssueReferenceOperation : Operation { }
    public class AttractionOperation : Operation { }
    public class CarDeregistrationOperation : Operation { }
    public class CertificateIssueOperation : Operation { }
    public class CheckupRegisteredAttractionOperation : Operation { }
    public class CheckupTempRegistrationCarOperation : Operation { }
    public class CommonCertificateOperation : Operation { }
    public class MortgageOperation : Operation { }
    public class Presentment : Operation { }
    public class Taxi : Operation { }
    public class TempCertificateIssueOperation : Operation { }
    public class TempRegistrationOperation : Operation { }
    public class TimeResolutionIssueOperation : Operation { }
    public class TradingOrganizationIssueWaybill : Operation { }
    public class TransitIssuance : Operation { }

    // Документы и действия операций
    public class OperationSpecialDocument { }
    /// <summary>
    /// Of this group, only PaymentDocument derives from DomainObject; the other three are plain
    /// classes.
    /// </summary>
    public class PaidAction { }
    public class PaymentDocument : DomainObject { }
    public class SubmittedDocument { }

    // Сущности модели, названные в UnitOfWork.GetTableName
    public class AddMarkRequest : DomainObject { }
    /// <summary>
    /// Every class from here on derives from DomainObject, except FSSPRequestServiceCancel and
    /// TradingSpecialDocumentBlock.
    /// </summary>
    public class CarType : DomainObject { }
    public class Certification : DomainObject { }
    public class ClaimCheck : DomainObject { }
    public class EPGUAttractionStatement : DomainObject { }
    public class EPGUCarCheckupStatement : DomainObject { }
    public class EPGUCarRegistrationStatement : DomainObject { }
    public class EPGUCertificateIssueStatement : DomainObject { }
    public class EPGUCheckupCar : DomainObject { }
    public class EPGUEducationLicenseStatement : DomainObject { }
    public class EPGUIssueBlankToManufacturer : DomainObject { }
    public class EPGUMortgageStatement : DomainObject { }
    public class EPGUPretentionComission : DomainObject { }
    public class EPGUStatementStatusNote : DomainObject { }
    public class EPGUTechnicalEstimation : DomainObject { }
    public class EPGUTempCertificateIssueStatement : DomainObject { }
    public class EPGUTimeResolutionIssueStatement : DomainObject { }
    public class Equipment : DomainObject { }
    public class Exam : DomainObject { }
    public class Exam_User : DomainObject { }
    public class Examinee : DomainObject { }
    public class ExamineeExam : DomainObject { }
    public class FSSPRequestService : DomainObject { }
    /// <summary>
    /// Unlike FSSPRequestService above, this class has no base type.
    /// </summary>
    public class FSSPRequestServiceCancel { }
    public class GEPSMessage : DomainObject { }
    public class GibddDeprivation : DomainObject { }
    public class GuardControl : DomainObject { }
    public class Leasing : DomainObject { }
    public class PrescriptionObjectViolation : DomainObject { }
    public class QuadcopterCar : DomainObject { }
    public class Revision : DomainObject { }
    public class RevisionPlan : DomainObject { }
    public class SmsMessage : DomainObject { }
    public class TradingSpecialDocumentBlock { }
    public class WorkOnLine : DomainObject { }
    public class WorkOnLineRaid : DomainObject { }
    public class WriteOffAct : DomainObject { }
}

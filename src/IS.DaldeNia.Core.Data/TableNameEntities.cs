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
    public class PaidAction { }
    public class PaymentDocument { }
    public class SubmittedDocument { }

    // Сущности модели, названные в UnitOfWork.GetTableName
    public class AddMarkRequest { }
    public class CarType { }
    public class Certification { }
    public class ClaimCheck { }
    public class EPGUAttractionStatement { }
    public class EPGUCarCheckupStatement { }
    public class EPGUCarRegistrationStatement { }
    public class EPGUCertificateIssueStatement { }
    public class EPGUCheckupCar { }
    public class EPGUEducationLicenseStatement { }
    public class EPGUIssueBlankToManufacturer { }
    public class EPGUMortgageStatement { }
    public class EPGUPretentionComission { }
    public class EPGUStatementStatusNote { }
    public class EPGUTechnicalEstimation { }
    public class EPGUTempCertificateIssueStatement { }
    public class EPGUTimeResolutionIssueStatement { }
    public class Equipment { }
    public class Exam { }
    public class Exam_User { }
    public class Examinee { }
    public class ExamineeExam { }
    public class FSSPRequestService { }
    public class FSSPRequestServiceCancel { }
    public class GEPSMessage { }
    public class GibddDeprivation { }
    public class GuardControl { }
    public class Leasing { }
    public class PrescriptionObjectViolation { }
    public class QuadcopterCar { }
    public class Revision { }
    public class RevisionPlan { }
    public class SmsMessage { }
    public class TradingSpecialDocumentBlock { }
    public class WorkOnLine { }
    public class WorkOnLineRaid { }
    public class WriteOffAct { }
}

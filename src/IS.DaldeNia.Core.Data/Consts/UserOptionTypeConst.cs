namespace IS.DaldeNia.Core.Data.Consts
{
    /// <summary>
    /// Наименования типов пользовательских настроек (UserOptionType.OptionTypeName)
    /// </summary>
    public static class UserOptionTypeConst
    {
        /// <summary>
        /// Дата последней проверки сроков удостоверений
        /// </summary>
        public const string _lastDateCheckCertDate = "LastDateCheckCertDate";

        /// <summary>
        /// Дата последней проверки неоплаченных штрафов
        /// </summary>
        public const string _lastDateCheckNotPaidAdmViolation = "LastDateCheckNotPaidAdmViolation";

        /// <summary>
        /// Должность запросившего
        /// </summary>
        public const string _requestedPost = "RequestedPost";

        /// <summary>
        /// ФИО запросившего
        /// </summary>
        public const string _requestedName = "RequestedName";

        /// <summary>
        /// Должность разрешившего
        /// </summary>
        public const string _permittedPost = "PermittedPost";

        /// <summary>
        /// ФИО разрешившего
        /// </summary>
        public const string _permittedName = "PermittedName";

        /// <summary>
        /// Должность выдавшего
        /// </summary>
        public const string _releasedPost = "ReleasedPost";

        /// <summary>
        /// ФИО выдавшего
        /// </summary>
        public const string _releasedName = "ReleasedName";

        /// <summary>
        /// Должность получившего
        /// </summary>
        public const string _receivedPost = "ReceivedPost";

        /// <summary>
        /// ФИО получившего
        /// </summary>
        public const string _receivedName = "ReceivedName";

        /// <summary>
        /// Должность ответственного исполнителя
        /// </summary>
        public const string _responsiblePerformerPost = "ResponsiblePerformerPost";

        /// <summary>
        /// ФИО ответственного исполнителя
        /// </summary>
        public const string _responsiblePerformerName = "ResponsiblePerformerName";

        /// <summary>
        /// Показывать все операции
        /// </summary>
        public const string _isAllOperation = "IsAllOperation";

        /// <summary>
        /// Вид документа об обучении
        /// </summary>
        public const string _educationDocumentType = "EducationDocumentType";

        /// <summary>
        /// Квалификация в документе об обучении
        /// </summary>
        public const string _educationDocumentQualification = "EducationDocumentQualification";

        /// <summary>
        /// Кем выдан документ об обучении
        /// </summary>
        public const string _educationDocumentIssued = "EducationDocumentIssued";

        /// <summary>
        /// Категории в документе об обучении
        /// </summary>
        public const string _educationDocumentCategories = "EducationDocumentCategories";

        /// <summary>
        /// Дата выдачи документа об обучении
        /// </summary>
        public const string _educationDocumentIssueDate = "EducationDocumentIssueDate";

        /// <summary>
        /// Убирать пустые части адреса в QR-коде
        /// </summary>
        public const string _removeEmptyPositionInQRCODEAddress = "RemoveEmptyPositionInQRCODEAddress";

        /// <summary>
        /// Максимальная длина назначения платежа в QR-коде
        /// </summary>
        public const string _maxLengthPurposeQRCode = "MaxLengthPurposeQRCode";

        /// <summary>
        /// Полная сумма в QR-коде
        /// </summary>
        public const string _isQRCodeFullSum = "IsQRCodeFullSum";

        /// <summary>
        /// Краткий адрес в QR-коде
        /// </summary>
        public const string _isQRCodeShortAddress = "IsQRCodeShortAddress";

        /// <summary>
        /// Отпечаток сертификата клиента
        /// </summary>
        public const string _clientThumbprint = "ClientThumbprint";

        /// <summary>
        /// Срок вступления постановления в силу (дней)
        /// </summary>
        public const string _resolutionActivateDate = "ResolutionActivateDate";

        /// <summary>
        /// Универсальный запрос: только неархивная техника
        /// </summary>
        public const string _universalQueryFindOnlyNotArchiveCars = "UniversalQueryFindOnlyNotArchiveCars";

        /// <summary>
        /// Универсальный запрос: файл по всем владельцам
        /// </summary>
        public const string _universalQueryIsGenerateFileForAllPersons = "UniversalQueryIsGenerateFileForAllPersons";
    }
}

namespace IS.DaldeNia.DAL.Common.SMEVServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SMEVServiceReference.ISMEVService")]
    public interface ISMEVService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SetStatusEPGUSmev3", ReplyAction="http://tempuri.org/ISMEVService/SetStatusEPGUSmev3Response")]
        string SetStatusEPGUSmev3(string pguId, string inspectorName, string comment, System.DateTime statusDate, long statusCode, int inspectorateCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendAnnulmentQuittance", ReplyAction="http://tempuri.org/ISMEVService/SendAnnulmentQuittanceResponse")]
        void SendAnnulmentQuittance(string chargeIdentifire, System.Collections.Generic.List<string> paymentIdentifire, System.Nullable<long> inspectorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendAnnulmentQuittanceWithoutPayment", ReplyAction="http://tempuri.org/ISMEVService/SendAnnulmentQuittanceWithoutPaymentResponse")]
        void SendAnnulmentQuittanceWithoutPayment(string chargeIdentifire, System.Nullable<long> inspectorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRefundId", ReplyAction="http://tempuri.org/ISMEVService/GetRefundIdResponse")]
        string GetRefundId(long id, System.DateTime refundDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddRefund", ReplyAction="http://tempuri.org/ISMEVService/AddRefundResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        string AddRefund(IS.DaldeNia.Core.Data.GISGMPRefund gisgmpRefund);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddClientSignedChargeSmev3", ReplyAction="http://tempuri.org/ISMEVService/AddClientSignedChargeSmev3Response")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.AdministrativeViolation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        void AddClientSignedChargeSmev3(string signedXml, IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetChargeMessageForAddSmev3", ReplyAction="http://tempuri.org/ISMEVService/GetChargeMessageForAddSmev3Response")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.AdministrativeViolation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        string GetChargeMessageForAddSmev3(out string packageId, IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddClientSignedRefund", ReplyAction="http://tempuri.org/ISMEVService/AddClientSignedRefundResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        void AddClientSignedRefund(string signedXml, IS.DaldeNia.Core.Data.GISGMPRefund gisgmpRefund);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRefundMessageForAdd", ReplyAction="http://tempuri.org/ISMEVService/GetRefundMessageForAddResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        string GetRefundMessageForAdd(out string packageId, IS.DaldeNia.Core.Data.GISGMPRefund gisgmpRefund);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestPaymentsByPayment", ReplyAction="http://tempuri.org/ISMEVService/RequestPaymentsByPaymentResponse")]
        void RequestPaymentsByPayment(string paymentId, System.Nullable<long> inspectorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestPaymentsByPayerIdentifier", ReplyAction="http://tempuri.org/ISMEVService/RequestPaymentsByPayerIdentifierResponse")]
        void RequestPaymentsByPayerIdentifier(string payerIdentifier, System.Nullable<long> inspectorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendRevisionToERP", ReplyAction="http://tempuri.org/ISMEVService/SendRevisionToERPResponse")]
        string SendRevisionToERP(long revisionId, long inspectorId, bool isCorrection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendFns", ReplyAction="http://tempuri.org/ISMEVService/SendFnsResponse")]
        void SendFns(string fileName, byte[] byteArray, byte[] byteArrayError, long inspectorId, bool isYear);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetSingZip", ReplyAction="http://tempuri.org/ISMEVService/GetSingZipResponse")]
        byte[] GetSingZip(string query, string filename);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCheckupMessage", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCheckupMessageResponse")]
        int GEPSSendCheckupMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCheckupMessageNotification1", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCheckupMessageNotification1Response")]
        int GEPSSendCheckupMessageNotification1(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCheckupMessageNotification2", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCheckupMessageNotification2Response")]
        int GEPSSendCheckupMessageNotification2(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCheckupExpiredMessage", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCheckupExpiredMessageResponse")]
        int GEPSSendCheckupExpiredMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCertificateMessageNotification1", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCertificateMessageNotification1Response")]
        int GEPSSendCertificateMessageNotification1(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCertificateMessageNotification2", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCertificateMessageNotification2Response")]
        int GEPSSendCertificateMessageNotification2(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCertificateBeforeExpireMessage", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCertificateBeforeExpireMessageResponse")]
        int GEPSSendCertificateBeforeExpireMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendCertificateExpiredMessage", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendCertificateExpiredMessageResponse")]
        int GEPSSendCertificateExpiredMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendPenaltyNotPaidMessage", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendPenaltyNotPaidMessageResponse")]
        int GEPSSendPenaltyNotPaidMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.AdministrativeViolationViewForGeps> admViolationViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GEPSSendPenaltyPaidMessage", ReplyAction="http://tempuri.org/ISMEVService/GEPSSendPenaltyPaidMessageResponse")]
        int GEPSSendPenaltyPaidMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.AdministrativeViolationViewForGeps> admViolationViewList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendSMSStatusMessage", ReplyAction="http://tempuri.org/ISMEVService/SendSMSStatusMessageResponse")]
        bool SendSMSStatusMessage(IS.DaldeNia.Core.Data.EPGUStatementStatusForSMSDTO statusDTO);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/StatusRefreshChargeExternal", ReplyAction="http://tempuri.org/ISMEVService/StatusRefreshChargeExternalResponse")]
        void StatusRefreshChargeExternal(string pguId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/CreateCharge", ReplyAction="http://tempuri.org/ISMEVService/CreateChargeResponse")]
        void CreateCharge(string pguId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/Smev29Request", ReplyAction="http://tempuri.org/ISMEVService/Smev29RequestResponse")]
        int Smev29Request(string url);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/PublishGasu", ReplyAction="http://tempuri.org/ISMEVService/PublishGasuResponse")]
        void PublishGasu(long serviceGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/Smev29SendStatus", ReplyAction="http://tempuri.org/ISMEVService/Smev29SendStatusResponse")]
        void Smev29SendStatus(string url, string pguId, long statusCode, string note, string inspectorName, string inspectorPost, bool isFinal, int inspectorateCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SudirGetAuthorizationUrl", ReplyAction="http://tempuri.org/ISMEVService/SudirGetAuthorizationUrlResponse")]
        string SudirGetAuthorizationUrl(string redirectUri);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SetStatusMQ", ReplyAction="http://tempuri.org/ISMEVService/SetStatusMQResponse")]
        void SetStatusMQ(string pguId, System.DateTime statusDate, int statusCode, string statusName, System.Nullable<int> reasonCode, string note, System.Nullable<long> inspectorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SudirAuthorizeInspector", ReplyAction="http://tempuri.org/ISMEVService/SudirAuthorizeInspectorResponse")]
        IS.DaldeNia.Platform.Core.Data.Inspector SudirAuthorizeInspector(string code, string redirectUri);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FnsDivisionSendMessage", ReplyAction="http://tempuri.org/ISMEVService/FnsDivisionSendMessageResponse")]
        long FnsDivisionSendMessage(IS.DaldeNia.Core.Data.Consts.SMEV.FnsDivisionRequestTypeEnum divisionRequestType, System.Nullable<long> person_Id, long inspectorId, long inspectorateId, string pguId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetDocument", ReplyAction="http://tempuri.org/ISMEVService/GetDocumentResponse")]
        byte[] GetDocument(out string documentTitle, string path, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType enumFileModelType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SmsRequestStatus", ReplyAction="http://tempuri.org/ISMEVService/SmsRequestStatusResponse")]
        int SmsRequestStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendSms", ReplyAction="http://tempuri.org/ISMEVService/SendSmsResponse")]
        string SendSms(string phone, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendOdopmData", ReplyAction="http://tempuri.org/ISMEVService/SendOdopmDataResponse")]
        int SendOdopmData();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendFileWithDocumentType", ReplyAction="http://tempuri.org/ISMEVService/SendFileWithDocumentTypeResponse")]
        string SendFileWithDocumentType(byte[] byteArray, string objectType, string extention, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType fileType, string pguId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetStatusMQ", ReplyAction="http://tempuri.org/ISMEVService/GetStatusMQResponse")]
        void GetStatusMQ();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SetRegisteredStatus", ReplyAction="http://tempuri.org/ISMEVService/SetRegisteredStatusResponse")]
        void SetRegisteredStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetCertificate", ReplyAction="http://tempuri.org/ISMEVService/GetCertificateResponse")]
        IS.DaldeNia.Core.Data.SignField GetCertificate();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendAnnotation", ReplyAction="http://tempuri.org/ISMEVService/SendAnnotationResponse")]
        void SendAnnotation(System.Collections.Generic.List<IS.DaldeNia.Core.Data.EPGUPhotocopy> list, string pguId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RsaRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/RsaRequestSmev3Response")]
        long RsaRequestSmev3(long inspectorId, System.Nullable<long> person_Id, string pguId, string vin, string grz);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendRosregisterQuery", ReplyAction="http://tempuri.org/ISMEVService/SendRosregisterQueryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.RequestType23RosregisterQueryParam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.RequestType24RosregisterQueryParam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.CadastrNumberRequestRosregisterParam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.ExtractSubjectRequestRosregisterParam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.CadastralPlanTerritoryRequestRosregisterParam))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.OnlyCadastrNumberRequestRosregisterParam))]
        void SendRosregisterQuery(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.RosregisterQueryParam param);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendStatements", ReplyAction="http://tempuri.org/ISMEVService/SendStatementsResponse")]
        int SendStatements(System.DateTime fromDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendMessageEPGUSmev3", ReplyAction="http://tempuri.org/ISMEVService/SendMessageEPGUSmev3Response")]
        System.Nullable<long> SendMessageEPGUSmev3(IS.DaldeNia.Platform.Core.Data.MessageDTO message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SetStatusErrorMQ", ReplyAction="http://tempuri.org/ISMEVService/SetStatusErrorMQResponse")]
        void SetStatusErrorMQ();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SetStatusAttractionMQ", ReplyAction="http://tempuri.org/ISMEVService/SetStatusAttractionMQResponse")]
        void SetStatusAttractionMQ(string pguId, System.DateTime statusDate, int statusCode, string statusName, System.Nullable<int> reasonCode, string note, System.Nullable<long> inspectorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetChargeBillId", ReplyAction="http://tempuri.org/ISMEVService/GetChargeBillIdResponse")]
        string GetChargeBillId(long id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/IsChargeBillIdUnique", ReplyAction="http://tempuri.org/ISMEVService/IsChargeBillIdUniqueResponse")]
        IS.DaldeNia.Platform.Core.Data.Param.ValidateResultSmevAgent IsChargeBillIdUnique(IS.DaldeNia.Platform.Core.Data.Param.ParamSmevAgent param);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FederalLicenseRequest", ReplyAction="http://tempuri.org/ISMEVService/FederalLicenseRequestResponse")]
        long FederalLicenseRequest(string INN, string OGRN, long inspector_Id, System.Nullable<long> person_Id, string pguId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AccreditationeRequest", ReplyAction="http://tempuri.org/ISMEVService/AccreditationeRequestResponse")]
        long AccreditationeRequest(string number, long inspector_Id, System.Nullable<long> person_Id, bool IsDeclaration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FNSRequest", ReplyAction="http://tempuri.org/ISMEVService/FNSRequestResponse")]
        long FNSRequest(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string epguId, string INN, string OGRN, string OGRIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FNSRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/FNSRequestSmev3Response")]
        long FNSRequestSmev3(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string epguId, string INN, string OGRN, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetResponseSmev3", ReplyAction="http://tempuri.org/ISMEVService/GetResponseSmev3Response")]
        string GetResponseSmev3(out string type, bool flagTest, string id, string path, bool isUNP);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetStatusRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/GetStatusRequestSmev3Response")]
        string GetStatusRequestSmev3(out string type, bool flagTest, string id, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/Smev3Confirm", ReplyAction="http://tempuri.org/ISMEVService/Smev3ConfirmResponse")]
        bool Smev3Confirm(string messageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/MVDRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/MVDRequestSmev3Response")]
        long MVDRequestSmev3(System.Nullable<long> person_id, long inspector_id, string epgu_id, string name, string surname, string lastname, System.Nullable<System.DateTime> birthDate, string path, string regPointNum);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FederalLicenseRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/FederalLicenseRequestSmev3Response")]
        long FederalLicenseRequestSmev3(string inn, string ogrn, System.Nullable<long> person_id, long inspector_id, string epgu_id, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AccreditationRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/AccreditationRequestSmev3Response")]
        long AccreditationRequestSmev3(string number, System.Nullable<long> person_id, long inspector_id, bool isDeclaration, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FNSFullRequest", ReplyAction="http://tempuri.org/ISMEVService/FNSFullRequestResponse")]
        long FNSFullRequest(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string epguId, string INN, string OGRN, string OGRIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetFNSResponse", ReplyAction="http://tempuri.org/ISMEVService/GetFNSResponseResponse")]
        long GetFNSResponse(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string querySmev_Id, System.Nullable<long> query_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetFNSFullResponse", ReplyAction="http://tempuri.org/ISMEVService/GetFNSFullResponseResponse")]
        long GetFNSFullResponse(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string querySmev_Id, System.Nullable<long> query_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestPaymentsByCharge", ReplyAction="http://tempuri.org/ISMEVService/RequestPaymentsByChargeResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsByCharge(string chargeIdentifier, System.Nullable<long> inspectorId, System.Nullable<long> isTypeCharge);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestPaymentsFull", ReplyAction="http://tempuri.org/ISMEVService/RequestPaymentsFullResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsFull(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, long personId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestPaymentsFullMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestPaymentsFullMessageResponse")]
        string GetRequestPaymentsFullMessage(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestQuittancesFullMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestQuittancesFullMessageResponse")]
        string GetRequestQuittancesFullMessage(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestCatalogMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestCatalogMessageResponse")]
        string GetRequestCatalogMessage();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestQuittancesFull", ReplyAction="http://tempuri.org/ISMEVService/RequestQuittancesFullResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesFull(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, long personId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestQuittancesByCharge", ReplyAction="http://tempuri.org/ISMEVService/RequestQuittancesByChargeResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesByCharge(string chargeIdentifier, System.Nullable<long> inspectorId, System.Nullable<long> isTypeCharge);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestQuittancesSigned", ReplyAction="http://tempuri.org/ISMEVService/RequestQuittancesSignedResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesSigned(string signedXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestPaymentsSigned", ReplyAction="http://tempuri.org/ISMEVService/RequestPaymentsSignedResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsSigned(string signedXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestCatalogSigned", ReplyAction="http://tempuri.org/ISMEVService/RequestCatalogSignedResponse")]
        string RequestCatalogSigned(string signedXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestPaymentsByChargeMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestPaymentsByChargeMessageResponse")]
        string GetRequestPaymentsByChargeMessage(string chargeIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestQuittancesByChargeMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestQuittancesByChargeMessageResponse")]
        string GetRequestQuittancesByChargeMessage(string chargeIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestPaymentsByPeriod", ReplyAction="http://tempuri.org/ISMEVService/RequestPaymentsByPeriodResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsByPeriod(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, bool isAuto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestQuittancesByPeriod", ReplyAction="http://tempuri.org/ISMEVService/RequestQuittancesByPeriodResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesByPeriod(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, bool isAuto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestPaymentsByPeriodMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestPaymentsByPeriodMessageResponse")]
        string GetRequestPaymentsByPeriodMessage(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestQuittancesByPeriodMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestQuittancesByPeriodMessageResponse")]
        string GetRequestQuittancesByPeriodMessage(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestPaymentsOnListIdentifire", ReplyAction="http://tempuri.org/ISMEVService/RequestPaymentsOnListIdentifireResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsOnListIdentifire(out System.Nullable<long> smevId, System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate, System.Nullable<long> inspectorId, string epguId, System.Nullable<long> personId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestQuittancesOnListIdentifire", ReplyAction="http://tempuri.org/ISMEVService/RequestQuittancesOnListIdentifireResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesOnListIdentifire(out System.Nullable<long> smevId, System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate, System.Nullable<long> inspectorId, long personId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestPaymentsOnListIdentifireMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestPaymentsOnListIdentifireMessageResponse")]
        string GetRequestPaymentsOnListIdentifireMessage(System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestQuittancesOnListIdentifireMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestQuittancesOnListIdentifireMessageResponse")]
        string GetRequestQuittancesOnListIdentifireMessage(System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendQuittance", ReplyAction="http://tempuri.org/ISMEVService/SendQuittanceResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="smev_Id")]
        System.Nullable<long> SendQuittance(string chargeIdentifire, System.Collections.Generic.List<string> paymentIdentifire, System.Nullable<long> inspectorId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendQuittanceWithoutPayment", ReplyAction="http://tempuri.org/ISMEVService/SendQuittanceWithoutPaymentResponse")]
        void SendQuittanceWithoutPayment(string chargeIdentifire, System.Nullable<long> inspectorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestAdministrativeViolation", ReplyAction="http://tempuri.org/ISMEVService/RequestAdministrativeViolationResponse")]
        long RequestAdministrativeViolation(bool isUL, long inspector_Id, System.Nullable<long> person_Id, System.Nullable<long> operation_Id, string epguId, System.Nullable<System.DateTime> birthdate, string driverLicenseNum, string surname, string firstName, string middleName, string numDoc, string GRZ, string uniqNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetAdministrativeViolationResponse", ReplyAction="http://tempuri.org/ISMEVService/GetAdministrativeViolationResponseResponse")]
        long GetAdministrativeViolationResponse(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string querySmev_Id, System.Nullable<long> query_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestCharges", ReplyAction="http://tempuri.org/ISMEVService/RequestChargesResponse")]
        int RequestCharges(string payerIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestChargesOnListIdentifire", ReplyAction="http://tempuri.org/ISMEVService/RequestChargesOnListIdentifireResponse")]
        int RequestChargesOnListIdentifire(System.Collections.Generic.List<string> payerIdentifiers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestChargeStatus", ReplyAction="http://tempuri.org/ISMEVService/RequestChargeStatusResponse")]
        int RequestChargeStatus(System.Collections.Generic.List<string> chargeIdentifiers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestQuittanceChargeStatus", ReplyAction="http://tempuri.org/ISMEVService/RequestQuittanceChargeStatusResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.AdministrativeViolation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        System.Collections.Generic.List<string> RequestQuittanceChargeStatus(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddCharge", ReplyAction="http://tempuri.org/ISMEVService/AddChargeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.AdministrativeViolation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        string AddCharge(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddClientSignedCharge", ReplyAction="http://tempuri.org/ISMEVService/AddClientSignedChargeResponse")]
        string AddClientSignedCharge(string signedXml, long gisgmpCharge_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetChargeMessageForAdd", ReplyAction="http://tempuri.org/ISMEVService/GetChargeMessageForAddResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.AdministrativeViolation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        string GetChargeMessageForAdd(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddQuittance", ReplyAction="http://tempuri.org/ISMEVService/AddQuittanceResponse")]
        void AddQuittance([System.ServiceModel.MessageParameterAttribute(Name="addQuittance")] IS.DaldeNia.Core.Data.GISGMPQuittance addQuittance1);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/CheckPackage", ReplyAction="http://tempuri.org/ISMEVService/CheckPackageResponse")]
        string CheckPackage(string packageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/CheckPackageClientSigned", ReplyAction="http://tempuri.org/ISMEVService/CheckPackageClientSignedResponse")]
        string CheckPackageClientSigned(string signedXml, string packageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetCheckPackageMessage", ReplyAction="http://tempuri.org/ISMEVService/GetCheckPackageMessageResponse")]
        string GetCheckPackageMessage(string packageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetGisGmpInfoWithSession", ReplyAction="http://tempuri.org/ISMEVService/GetGisGmpInfoWithSessionResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceGISGMPInfo GetGisGmpInfoWithSession(System.Nullable<long> netMachineId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetGisGmpInfo", ReplyAction="http://tempuri.org/ISMEVService/GetGisGmpInfoResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceGISGMPInfo GetGisGmpInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SetGisGmpInfo", ReplyAction="http://tempuri.org/ISMEVService/SetGisGmpInfoResponse")]
        void SetGisGmpInfo(IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceGISGMPInfo info);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromPguPhysical", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromPguPhysicalResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguPhysical(string surname, string name, string middlename, string address, int docCode, string serie, string number, string inn, string snils, int inspectorateCode, string service, int cost, string kbk, string articleviolation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromSharePointPhysical", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromSharePointPhysicalResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointPhysical(string surname, string name, string middlename, string address, string docType, string serie, string number, string inn, string snils, string service, string inspectorate, string cost, string kbk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromPguJuridical", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromPguJuridicalResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguJuridical(string name, string address, string kpp, string inn, int inspectorateCode, string service, int cost, string kbk, string articleviolation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromSharePointJuridical", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromSharePointJuridicalResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointJuridical(string name, string address, string kpp, string inn, string inspectorate, string service, string cost, string kbk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromPguPhysicalWithOkato", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromPguPhysicalWithOkatoResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguPhysicalWithOkato(string surname, string name, string middlename, string address, int docCode, string serie, string number, string inn, string snils, int inspectorateCode, string service, int cost, string kbk, string articleviolation, string okato);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromSharePointPhysicalWithOkato", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromSharePointPhysicalWithOkatoResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointPhysicalWithOkato(string surname, string name, string middlename, string address, string docType, string serie, string number, string inn, string snils, string service, string inspectorate, string cost, string kbk, string okato, System.Nullable<int> inspectorateCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromPguJuridicalWithOkato", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromPguJuridicalWithOkatoResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguJuridicalWithOkato(string name, string address, string kpp, string inn, int inspectorateCode, string service, int cost, string kbk, string articleviolation, string okato);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddChargeFromSharePointJuridicalWithOkato", ReplyAction="http://tempuri.org/ISMEVService/AddChargeFromSharePointJuridicalWithOkatoResponse")]
        IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointJuridicalWithOkato(string name, string address, string kpp, string inn, string inspectorate, string service, string cost, string kbk, string okato, System.Nullable<int> inspectorateCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetInspectorates", ReplyAction="http://tempuri.org/ISMEVService/GetInspectoratesResponse")]
        System.Collections.Generic.List<string> GetInspectorates();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetDocumentTypes", ReplyAction="http://tempuri.org/ISMEVService/GetDocumentTypesResponse")]
        System.Collections.Generic.List<string> GetDocumentTypes();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetServices", ReplyAction="http://tempuri.org/ISMEVService/GetServicesResponse")]
        System.Collections.Generic.List<IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceParsedService> GetServices();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetVersion", ReplyAction="http://tempuri.org/ISMEVService/GetVersionResponse")]
        string GetVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetArticleViolations", ReplyAction="http://tempuri.org/ISMEVService/GetArticleViolationsResponse")]
        System.Collections.Generic.List<string> GetArticleViolations(bool isFL);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestServiceCatalog", ReplyAction="http://tempuri.org/ISMEVService/RequestServiceCatalogResponse")]
        int RequestServiceCatalog();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddServiceCatalog", ReplyAction="http://tempuri.org/ISMEVService/AddServiceCatalogResponse")]
        void AddServiceCatalog(System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPServiceCatalog> gisgmpServiceCatalog);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetServiceCatalogMessageForAdd", ReplyAction="http://tempuri.org/ISMEVService/GetServiceCatalogMessageForAddResponse")]
        string GetServiceCatalogMessageForAdd(System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPServiceCatalog> serviceCatalogs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/AddClientSignedServiceCatalog", ReplyAction="http://tempuri.org/ISMEVService/AddClientSignedServiceCatalogResponse")]
        void AddClientSignedServiceCatalog(string signedXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestQuittanceChargeStatusMessage", ReplyAction="http://tempuri.org/ISMEVService/GetRequestQuittanceChargeStatusMessageResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.AdministrativeViolation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.JuridicalPerson))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IS.DaldeNia.Core.Data.PhysicalPerson))]
        string GetRequestQuittanceChargeStatusMessage(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/ClientRequestQuittanceChargeStatus", ReplyAction="http://tempuri.org/ISMEVService/ClientRequestQuittanceChargeStatusResponse")]
        string ClientRequestQuittanceChargeStatus(string signedXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetFile", ReplyAction="http://tempuri.org/ISMEVService/GetFileResponse")]
        System.IO.Stream GetFile(string path, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType enumFileModelType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendFile", ReplyAction="http://tempuri.org/ISMEVService/SendFileResponse")]
        string SendFile(byte[] byteArray, string operationType, string extention, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType enumFileModelType);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FSSPRequest", ReplyAction="http://tempuri.org/ISMEVService/FSSPRequestResponse")]
        string FSSPRequest(long administrativeViolation_id, long inspector_id, string recpBank, string recpBIK, string personalAccount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FSSPRequestMain", ReplyAction="http://tempuri.org/ISMEVService/FSSPRequestMainResponse")]
        string FSSPRequestMain(byte[] zipQuery, string zipName, string typeQuery, string mainDocumentNumber, string fssp_senderdepartment, string fssp_receiverdepartment, string DocumentCaseNumber, string externalKey, System.Nullable<long> inspector_id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FSSPRequestMainCancel", ReplyAction="http://tempuri.org/ISMEVService/FSSPRequestMainCancelResponse")]
        string FSSPRequestMainCancel(byte[] zipQuery, string zipName, string typeQuery, string mainDocumentNumber, string fssp_senderdepartment, string fssp_receiverdepartment, string DocumentCaseNumber, string externalKey, int typeCancel, System.Nullable<long> inspector_id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/SendRequestSmev3Response")]
        string SendRequestSmev3(string requestXml, string typeQuery);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestSmev3", ReplyAction="http://tempuri.org/ISMEVService/GetRequestSmev3Response")]
        string GetRequestSmev3(out string pguId, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetRequestRSmev3", ReplyAction="http://tempuri.org/ISMEVService/GetRequestRSmev3Response")]
        string GetRequestRSmev3(out string pguId, string path);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SendResponseSmev3", ReplyAction="http://tempuri.org/ISMEVService/SendResponseSmev3Response")]
        string SendResponseSmev3(string responseXml, string replyTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/RequestReplaceGISGMPCertificate", ReplyAction="http://tempuri.org/ISMEVService/RequestReplaceGISGMPCertificateResponse")]
        string RequestReplaceGISGMPCertificate(string thumbprint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/FSSPRequestCancel", ReplyAction="http://tempuri.org/ISMEVService/FSSPRequestCancelResponse")]
        string FSSPRequestCancel(long FSSPRequestService_Id, long inspector_Id, string reason, string reasonShort, int type, System.Nullable<decimal> sum, System.Nullable<System.DateTime> payDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/SignEsiaMessage", ReplyAction="http://tempuri.org/ISMEVService/SignEsiaMessageResponse")]
        byte[] SignEsiaMessage(byte[] msgBytes);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISMEVService/GetCadesSign", ReplyAction="http://tempuri.org/ISMEVService/GetCadesSignResponse")]
        byte[] GetCadesSign(string base64Message, string signedXml);
    }

}

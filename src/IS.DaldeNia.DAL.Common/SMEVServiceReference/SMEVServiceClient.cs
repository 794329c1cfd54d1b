namespace IS.DaldeNia.DAL.Common.SMEVServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SMEVServiceClient : System.ServiceModel.ClientBase<IS.DaldeNia.DAL.Common.SMEVServiceReference.ISMEVService>, IS.DaldeNia.DAL.Common.SMEVServiceReference.ISMEVService {
        
        public SMEVServiceClient() {
        }
        
        public SMEVServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SMEVServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SMEVServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SMEVServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string SetStatusEPGUSmev3(string pguId, string inspectorName, string comment, System.DateTime statusDate, long statusCode, int inspectorateCode) {
            return base.Channel.SetStatusEPGUSmev3(pguId, inspectorName, comment, statusDate, statusCode, inspectorateCode);
        }
        
        public void SendAnnulmentQuittance(string chargeIdentifire, System.Collections.Generic.List<string> paymentIdentifire, System.Nullable<long> inspectorId) {
            base.Channel.SendAnnulmentQuittance(chargeIdentifire, paymentIdentifire, inspectorId);
        }
        
        public void SendAnnulmentQuittanceWithoutPayment(string chargeIdentifire, System.Nullable<long> inspectorId) {
            base.Channel.SendAnnulmentQuittanceWithoutPayment(chargeIdentifire, inspectorId);
        }
        
        public string GetRefundId(long id, System.DateTime refundDate) {
            return base.Channel.GetRefundId(id, refundDate);
        }
        
        public string AddRefund(IS.DaldeNia.Core.Data.GISGMPRefund gisgmpRefund) {
            return base.Channel.AddRefund(gisgmpRefund);
        }
        
        public void AddClientSignedChargeSmev3(string signedXml, IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge) {
            base.Channel.AddClientSignedChargeSmev3(signedXml, gisgmpCharge);
        }
        
        public string GetChargeMessageForAddSmev3(out string packageId, IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge) {
            return base.Channel.GetChargeMessageForAddSmev3(out packageId, gisgmpCharge);
        }
        
        public void AddClientSignedRefund(string signedXml, IS.DaldeNia.Core.Data.GISGMPRefund gisgmpRefund) {
            base.Channel.AddClientSignedRefund(signedXml, gisgmpRefund);
        }
        
        public string GetRefundMessageForAdd(out string packageId, IS.DaldeNia.Core.Data.GISGMPRefund gisgmpRefund) {
            return base.Channel.GetRefundMessageForAdd(out packageId, gisgmpRefund);
        }
        
        public void RequestPaymentsByPayment(string paymentId, System.Nullable<long> inspectorId) {
            base.Channel.RequestPaymentsByPayment(paymentId, inspectorId);
        }
        
        public void RequestPaymentsByPayerIdentifier(string payerIdentifier, System.Nullable<long> inspectorId) {
            base.Channel.RequestPaymentsByPayerIdentifier(payerIdentifier, inspectorId);
        }
        
        public string SendRevisionToERP(long revisionId, long inspectorId, bool isCorrection) {
            return base.Channel.SendRevisionToERP(revisionId, inspectorId, isCorrection);
        }
        
        public void SendFns(string fileName, byte[] byteArray, byte[] byteArrayError, long inspectorId, bool isYear) {
            base.Channel.SendFns(fileName, byteArray, byteArrayError, inspectorId, isYear);
        }
        
        public byte[] GetSingZip(string query, string filename) {
            return base.Channel.GetSingZip(query, filename);
        }
        
        public int GEPSSendCheckupMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList) {
            return base.Channel.GEPSSendCheckupMessage(carViewList);
        }
        
        public int GEPSSendCheckupMessageNotification1(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList) {
            return base.Channel.GEPSSendCheckupMessageNotification1(carViewList);
        }
        
        public int GEPSSendCheckupMessageNotification2(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList) {
            return base.Channel.GEPSSendCheckupMessageNotification2(carViewList);
        }
        
        public int GEPSSendCheckupExpiredMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.CarView> carViewList) {
            return base.Channel.GEPSSendCheckupExpiredMessage(carViewList);
        }
        
        public int GEPSSendCertificateMessageNotification1(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList) {
            return base.Channel.GEPSSendCertificateMessageNotification1(certificateViewList);
        }
        
        public int GEPSSendCertificateMessageNotification2(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList) {
            return base.Channel.GEPSSendCertificateMessageNotification2(certificateViewList);
        }
        
        public int GEPSSendCertificateBeforeExpireMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList) {
            return base.Channel.GEPSSendCertificateBeforeExpireMessage(certificateViewList);
        }
        
        public int GEPSSendCertificateExpiredMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.View.RegisterCertificateView> certificateViewList) {
            return base.Channel.GEPSSendCertificateExpiredMessage(certificateViewList);
        }
        
        public int GEPSSendPenaltyNotPaidMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.AdministrativeViolationViewForGeps> admViolationViewList) {
            return base.Channel.GEPSSendPenaltyNotPaidMessage(admViolationViewList);
        }
        
        public int GEPSSendPenaltyPaidMessage(System.Collections.Generic.List<IS.DaldeNia.Core.Data.AdministrativeViolationViewForGeps> admViolationViewList) {
            return base.Channel.GEPSSendPenaltyPaidMessage(admViolationViewList);
        }
        
        public bool SendSMSStatusMessage(IS.DaldeNia.Core.Data.EPGUStatementStatusForSMSDTO statusDTO) {
            return base.Channel.SendSMSStatusMessage(statusDTO);
        }
        
        public void StatusRefreshChargeExternal(string pguId) {
            base.Channel.StatusRefreshChargeExternal(pguId);
        }
        
        public void CreateCharge(string pguId) {
            base.Channel.CreateCharge(pguId);
        }
        
        public int Smev29Request(string url) {
            return base.Channel.Smev29Request(url);
        }
        
        public void PublishGasu(long serviceGroupId) {
            base.Channel.PublishGasu(serviceGroupId);
        }
        
        public void Smev29SendStatus(string url, string pguId, long statusCode, string note, string inspectorName, string inspectorPost, bool isFinal, int inspectorateCode) {
            base.Channel.Smev29SendStatus(url, pguId, statusCode, note, inspectorName, inspectorPost, isFinal, inspectorateCode);
        }
        
        public string SudirGetAuthorizationUrl(string redirectUri) {
            return base.Channel.SudirGetAuthorizationUrl(redirectUri);
        }
        
        public void SetStatusMQ(string pguId, System.DateTime statusDate, int statusCode, string statusName, System.Nullable<int> reasonCode, string note, System.Nullable<long> inspectorId) {
            base.Channel.SetStatusMQ(pguId, statusDate, statusCode, statusName, reasonCode, note, inspectorId);
        }
        
        public IS.DaldeNia.Platform.Core.Data.Inspector SudirAuthorizeInspector(string code, string redirectUri) {
            return base.Channel.SudirAuthorizeInspector(code, redirectUri);
        }
        
        public long FnsDivisionSendMessage(IS.DaldeNia.Core.Data.Consts.SMEV.FnsDivisionRequestTypeEnum divisionRequestType, System.Nullable<long> person_Id, long inspectorId, long inspectorateId, string pguId) {
            return base.Channel.FnsDivisionSendMessage(divisionRequestType, person_Id, inspectorId, inspectorateId, pguId);
        }
        
        public byte[] GetDocument(out string documentTitle, string path, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType enumFileModelType) {
            return base.Channel.GetDocument(out documentTitle, path, enumFileModelType);
        }
        
        public int SmsRequestStatus() {
            return base.Channel.SmsRequestStatus();
        }
        
        public string SendSms(string phone, string text) {
            return base.Channel.SendSms(phone, text);
        }
        
        public int SendOdopmData() {
            return base.Channel.SendOdopmData();
        }
        
        public string SendFileWithDocumentType(byte[] byteArray, string objectType, string extention, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType fileType, string pguId) {
            return base.Channel.SendFileWithDocumentType(byteArray, objectType, extention, fileType, pguId);
        }
        
        public void GetStatusMQ() {
            base.Channel.GetStatusMQ();
        }
        
        public void SetRegisteredStatus() {
            base.Channel.SetRegisteredStatus();
        }
        
        public IS.DaldeNia.Core.Data.SignField GetCertificate() {
            return base.Channel.GetCertificate();
        }
        
        public void SendAnnotation(System.Collections.Generic.List<IS.DaldeNia.Core.Data.EPGUPhotocopy> list, string pguId) {
            base.Channel.SendAnnotation(list, pguId);
        }
        
        public long RsaRequestSmev3(long inspectorId, System.Nullable<long> person_Id, string pguId, string vin, string grz) {
            return base.Channel.RsaRequestSmev3(inspectorId, person_Id, pguId, vin, grz);
        }
        
        public void SendRosregisterQuery(IS.DaldeNia.Core.Data.SMEV3.FGISEGRN.RosregisterQueryParam param) {
            base.Channel.SendRosregisterQuery(param);
        }
        
        public int SendStatements(System.DateTime fromDate) {
            return base.Channel.SendStatements(fromDate);
        }
        
        public System.Nullable<long> SendMessageEPGUSmev3(IS.DaldeNia.Platform.Core.Data.MessageDTO message) {
            return base.Channel.SendMessageEPGUSmev3(message);
        }
        
        public void SetStatusErrorMQ() {
            base.Channel.SetStatusErrorMQ();
        }
        
        public void SetStatusAttractionMQ(string pguId, System.DateTime statusDate, int statusCode, string statusName, System.Nullable<int> reasonCode, string note, System.Nullable<long> inspectorId) {
            base.Channel.SetStatusAttractionMQ(pguId, statusDate, statusCode, statusName, reasonCode, note, inspectorId);
        }
        
        public string GetChargeBillId(long id) {
            return base.Channel.GetChargeBillId(id);
        }
        
        public IS.DaldeNia.Platform.Core.Data.Param.ValidateResultSmevAgent IsChargeBillIdUnique(IS.DaldeNia.Platform.Core.Data.Param.ParamSmevAgent param) {
            return base.Channel.IsChargeBillIdUnique(param);
        }
        
        public long FederalLicenseRequest(string INN, string OGRN, long inspector_Id, System.Nullable<long> person_Id, string pguId) {
            return base.Channel.FederalLicenseRequest(INN, OGRN, inspector_Id, person_Id, pguId);
        }
        
        public long AccreditationeRequest(string number, long inspector_Id, System.Nullable<long> person_Id, bool IsDeclaration) {
            return base.Channel.AccreditationeRequest(number, inspector_Id, person_Id, IsDeclaration);
        }
        
        public long FNSRequest(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string epguId, string INN, string OGRN, string OGRIN) {
            return base.Channel.FNSRequest(isUL, inspector_Id, person_Id, epguId, INN, OGRN, OGRIN);
        }
        
        public long FNSRequestSmev3(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string epguId, string INN, string OGRN, string path) {
            return base.Channel.FNSRequestSmev3(isUL, inspector_Id, person_Id, epguId, INN, OGRN, path);
        }
        
        public string GetResponseSmev3(out string type, bool flagTest, string id, string path, bool isUNP) {
            return base.Channel.GetResponseSmev3(out type, flagTest, id, path, isUNP);
        }
        
        public string GetStatusRequestSmev3(out string type, bool flagTest, string id, string path) {
            return base.Channel.GetStatusRequestSmev3(out type, flagTest, id, path);
        }
        
        public bool Smev3Confirm(string messageId) {
            return base.Channel.Smev3Confirm(messageId);
        }
        
        public long MVDRequestSmev3(System.Nullable<long> person_id, long inspector_id, string epgu_id, string name, string surname, string lastname, System.Nullable<System.DateTime> birthDate, string path, string regPointNum) {
            return base.Channel.MVDRequestSmev3(person_id, inspector_id, epgu_id, name, surname, lastname, birthDate, path, regPointNum);
        }
        
        public long FederalLicenseRequestSmev3(string inn, string ogrn, System.Nullable<long> person_id, long inspector_id, string epgu_id, string path) {
            return base.Channel.FederalLicenseRequestSmev3(inn, ogrn, person_id, inspector_id, epgu_id, path);
        }
        
        public long AccreditationRequestSmev3(string number, System.Nullable<long> person_id, long inspector_id, bool isDeclaration, string path) {
            return base.Channel.AccreditationRequestSmev3(number, person_id, inspector_id, isDeclaration, path);
        }
        
        public long FNSFullRequest(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string epguId, string INN, string OGRN, string OGRIN) {
            return base.Channel.FNSFullRequest(isUL, inspector_Id, person_Id, epguId, INN, OGRN, OGRIN);
        }
        
        public long GetFNSResponse(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string querySmev_Id, System.Nullable<long> query_Id) {
            return base.Channel.GetFNSResponse(isUL, inspector_Id, person_Id, querySmev_Id, query_Id);
        }
        
        public long GetFNSFullResponse(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string querySmev_Id, System.Nullable<long> query_Id) {
            return base.Channel.GetFNSFullResponse(isUL, inspector_Id, person_Id, querySmev_Id, query_Id);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsByCharge(string chargeIdentifier, System.Nullable<long> inspectorId, System.Nullable<long> isTypeCharge) {
            return base.Channel.RequestPaymentsByCharge(chargeIdentifier, inspectorId, isTypeCharge);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsFull(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, long personId) {
            return base.Channel.RequestPaymentsFull(payerIDentifier, chargeIdentifier, beginDate, endDate, inspectorId, personId);
        }
        
        public string GetRequestPaymentsFullMessage(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate) {
            return base.Channel.GetRequestPaymentsFullMessage(payerIDentifier, chargeIdentifier, beginDate, endDate);
        }
        
        public string GetRequestQuittancesFullMessage(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate) {
            return base.Channel.GetRequestQuittancesFullMessage(payerIDentifier, chargeIdentifier, beginDate, endDate);
        }
        
        public string GetRequestCatalogMessage() {
            return base.Channel.GetRequestCatalogMessage();
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesFull(System.Collections.Generic.List<string> payerIDentifier, System.Collections.Generic.List<string> chargeIdentifier, System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, long personId) {
            return base.Channel.RequestQuittancesFull(payerIDentifier, chargeIdentifier, beginDate, endDate, inspectorId, personId);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesByCharge(string chargeIdentifier, System.Nullable<long> inspectorId, System.Nullable<long> isTypeCharge) {
            return base.Channel.RequestQuittancesByCharge(chargeIdentifier, inspectorId, isTypeCharge);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesSigned(string signedXml) {
            return base.Channel.RequestQuittancesSigned(signedXml);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsSigned(string signedXml) {
            return base.Channel.RequestPaymentsSigned(signedXml);
        }
        
        public string RequestCatalogSigned(string signedXml) {
            return base.Channel.RequestCatalogSigned(signedXml);
        }
        
        public string GetRequestPaymentsByChargeMessage(string chargeIdentifier) {
            return base.Channel.GetRequestPaymentsByChargeMessage(chargeIdentifier);
        }
        
        public string GetRequestQuittancesByChargeMessage(string chargeIdentifier) {
            return base.Channel.GetRequestQuittancesByChargeMessage(chargeIdentifier);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsByPeriod(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, bool isAuto) {
            return base.Channel.RequestPaymentsByPeriod(beginDate, endDate, inspectorId, isAuto);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesByPeriod(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate, System.Nullable<long> inspectorId, bool isAuto) {
            return base.Channel.RequestQuittancesByPeriod(beginDate, endDate, inspectorId, isAuto);
        }
        
        public string GetRequestPaymentsByPeriodMessage(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate) {
            return base.Channel.GetRequestPaymentsByPeriodMessage(beginDate, endDate);
        }
        
        public string GetRequestQuittancesByPeriodMessage(System.Nullable<System.DateTime> beginDate, System.Nullable<System.DateTime> endDate) {
            return base.Channel.GetRequestQuittancesByPeriodMessage(beginDate, endDate);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPPayment> RequestPaymentsOnListIdentifire(out System.Nullable<long> smevId, System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate, System.Nullable<long> inspectorId, string epguId, System.Nullable<long> personId) {
            return base.Channel.RequestPaymentsOnListIdentifire(out smevId, payerIdentifiers, startDate, inspectorId, epguId, personId);
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPQuittance> RequestQuittancesOnListIdentifire(out System.Nullable<long> smevId, System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate, System.Nullable<long> inspectorId, long personId) {
            return base.Channel.RequestQuittancesOnListIdentifire(out smevId, payerIdentifiers, startDate, inspectorId, personId);
        }
        
        public string GetRequestPaymentsOnListIdentifireMessage(System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate) {
            return base.Channel.GetRequestPaymentsOnListIdentifireMessage(payerIdentifiers, startDate);
        }
        
        public string GetRequestQuittancesOnListIdentifireMessage(System.Collections.Generic.List<string> payerIdentifiers, System.Nullable<System.DateTime> startDate) {
            return base.Channel.GetRequestQuittancesOnListIdentifireMessage(payerIdentifiers, startDate);
        }
        
        public System.Nullable<long> SendQuittance(string chargeIdentifire, System.Collections.Generic.List<string> paymentIdentifire, System.Nullable<long> inspectorId) {
            return base.Channel.SendQuittance(chargeIdentifire, paymentIdentifire, inspectorId);
        }
        
        public void SendQuittanceWithoutPayment(string chargeIdentifire, System.Nullable<long> inspectorId) {
            base.Channel.SendQuittanceWithoutPayment(chargeIdentifire, inspectorId);
        }
        
        public long RequestAdministrativeViolation(bool isUL, long inspector_Id, System.Nullable<long> person_Id, System.Nullable<long> operation_Id, string epguId, System.Nullable<System.DateTime> birthdate, string driverLicenseNum, string surname, string firstName, string middleName, string numDoc, string GRZ, string uniqNumber) {
            return base.Channel.RequestAdministrativeViolation(isUL, inspector_Id, person_Id, operation_Id, epguId, birthdate, driverLicenseNum, surname, firstName, middleName, numDoc, GRZ, uniqNumber);
        }
        
        public long GetAdministrativeViolationResponse(bool isUL, long inspector_Id, System.Nullable<long> person_Id, string querySmev_Id, System.Nullable<long> query_Id) {
            return base.Channel.GetAdministrativeViolationResponse(isUL, inspector_Id, person_Id, querySmev_Id, query_Id);
        }
        
        public int RequestCharges(string payerIdentifier) {
            return base.Channel.RequestCharges(payerIdentifier);
        }
        
        public int RequestChargesOnListIdentifire(System.Collections.Generic.List<string> payerIdentifiers) {
            return base.Channel.RequestChargesOnListIdentifire(payerIdentifiers);
        }
        
        public int RequestChargeStatus(System.Collections.Generic.List<string> chargeIdentifiers) {
            return base.Channel.RequestChargeStatus(chargeIdentifiers);
        }
        
        public System.Collections.Generic.List<string> RequestQuittanceChargeStatus(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge) {
            return base.Channel.RequestQuittanceChargeStatus(gisgmpCharge);
        }
        
        public string AddCharge(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge) {
            return base.Channel.AddCharge(gisgmpCharge);
        }
        
        public string AddClientSignedCharge(string signedXml, long gisgmpCharge_Id) {
            return base.Channel.AddClientSignedCharge(signedXml, gisgmpCharge_Id);
        }
        
        public string GetChargeMessageForAdd(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge) {
            return base.Channel.GetChargeMessageForAdd(gisgmpCharge);
        }
        
        public void AddQuittance(IS.DaldeNia.Core.Data.GISGMPQuittance addQuittance1) {
            base.Channel.AddQuittance(addQuittance1);
        }
        
        public string CheckPackage(string packageId) {
            return base.Channel.CheckPackage(packageId);
        }
        
        public string CheckPackageClientSigned(string signedXml, string packageId) {
            return base.Channel.CheckPackageClientSigned(signedXml, packageId);
        }
        
        public string GetCheckPackageMessage(string packageId) {
            return base.Channel.GetCheckPackageMessage(packageId);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceGISGMPInfo GetGisGmpInfoWithSession(System.Nullable<long> netMachineId) {
            return base.Channel.GetGisGmpInfoWithSession(netMachineId);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceGISGMPInfo GetGisGmpInfo() {
            return base.Channel.GetGisGmpInfo();
        }
        
        public void SetGisGmpInfo(IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceGISGMPInfo info) {
            base.Channel.SetGisGmpInfo(info);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguPhysical(string surname, string name, string middlename, string address, int docCode, string serie, string number, string inn, string snils, int inspectorateCode, string service, int cost, string kbk, string articleviolation) {
            return base.Channel.AddChargeFromPguPhysical(surname, name, middlename, address, docCode, serie, number, inn, snils, inspectorateCode, service, cost, kbk, articleviolation);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointPhysical(string surname, string name, string middlename, string address, string docType, string serie, string number, string inn, string snils, string service, string inspectorate, string cost, string kbk) {
            return base.Channel.AddChargeFromSharePointPhysical(surname, name, middlename, address, docType, serie, number, inn, snils, service, inspectorate, cost, kbk);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguJuridical(string name, string address, string kpp, string inn, int inspectorateCode, string service, int cost, string kbk, string articleviolation) {
            return base.Channel.AddChargeFromPguJuridical(name, address, kpp, inn, inspectorateCode, service, cost, kbk, articleviolation);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointJuridical(string name, string address, string kpp, string inn, string inspectorate, string service, string cost, string kbk) {
            return base.Channel.AddChargeFromSharePointJuridical(name, address, kpp, inn, inspectorate, service, cost, kbk);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguPhysicalWithOkato(string surname, string name, string middlename, string address, int docCode, string serie, string number, string inn, string snils, int inspectorateCode, string service, int cost, string kbk, string articleviolation, string okato) {
            return base.Channel.AddChargeFromPguPhysicalWithOkato(surname, name, middlename, address, docCode, serie, number, inn, snils, inspectorateCode, service, cost, kbk, articleviolation, okato);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointPhysicalWithOkato(string surname, string name, string middlename, string address, string docType, string serie, string number, string inn, string snils, string service, string inspectorate, string cost, string kbk, string okato, System.Nullable<int> inspectorateCode) {
            return base.Channel.AddChargeFromSharePointPhysicalWithOkato(surname, name, middlename, address, docType, serie, number, inn, snils, service, inspectorate, cost, kbk, okato, inspectorateCode);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromPguJuridicalWithOkato(string name, string address, string kpp, string inn, int inspectorateCode, string service, int cost, string kbk, string articleviolation, string okato) {
            return base.Channel.AddChargeFromPguJuridicalWithOkato(name, address, kpp, inn, inspectorateCode, service, cost, kbk, articleviolation, okato);
        }
        
        public IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.AnswerForSharePoint AddChargeFromSharePointJuridicalWithOkato(string name, string address, string kpp, string inn, string inspectorate, string service, string cost, string kbk, string okato, System.Nullable<int> inspectorateCode) {
            return base.Channel.AddChargeFromSharePointJuridicalWithOkato(name, address, kpp, inn, inspectorate, service, cost, kbk, okato, inspectorateCode);
        }
        
        public System.Collections.Generic.List<string> GetInspectorates() {
            return base.Channel.GetInspectorates();
        }
        
        public System.Collections.Generic.List<string> GetDocumentTypes() {
            return base.Channel.GetDocumentTypes();
        }
        
        public System.Collections.Generic.List<IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference.SMEVServiceParsedService> GetServices() {
            return base.Channel.GetServices();
        }
        
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public System.Collections.Generic.List<string> GetArticleViolations(bool isFL) {
            return base.Channel.GetArticleViolations(isFL);
        }
        
        public int RequestServiceCatalog() {
            return base.Channel.RequestServiceCatalog();
        }
        
        public void AddServiceCatalog(System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPServiceCatalog> gisgmpServiceCatalog) {
            base.Channel.AddServiceCatalog(gisgmpServiceCatalog);
        }
        
        public string GetServiceCatalogMessageForAdd(System.Collections.Generic.List<IS.DaldeNia.Core.Data.GISGMPServiceCatalog> serviceCatalogs) {
            return base.Channel.GetServiceCatalogMessageForAdd(serviceCatalogs);
        }
        
        public void AddClientSignedServiceCatalog(string signedXml) {
            base.Channel.AddClientSignedServiceCatalog(signedXml);
        }
        
        public string GetRequestQuittanceChargeStatusMessage(IS.DaldeNia.Core.Data.GISGMPCharge gisgmpCharge) {
            return base.Channel.GetRequestQuittanceChargeStatusMessage(gisgmpCharge);
        }
        
        public string ClientRequestQuittanceChargeStatus(string signedXml) {
            return base.Channel.ClientRequestQuittanceChargeStatus(signedXml);
        }
        
        public System.IO.Stream GetFile(string path, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType enumFileModelType) {
            return base.Channel.GetFile(path, enumFileModelType);
        }
        
        public string SendFile(byte[] byteArray, string operationType, string extention, IS.DaldeNia.Platform.Core.Data.Consts.EnumFileModelType enumFileModelType) {
            return base.Channel.SendFile(byteArray, operationType, extention, enumFileModelType);
        }
        
        public string FSSPRequest(long administrativeViolation_id, long inspector_id, string recpBank, string recpBIK, string personalAccount) {
            return base.Channel.FSSPRequest(administrativeViolation_id, inspector_id, recpBank, recpBIK, personalAccount);
        }
        
        public string FSSPRequestMain(byte[] zipQuery, string zipName, string typeQuery, string mainDocumentNumber, string fssp_senderdepartment, string fssp_receiverdepartment, string DocumentCaseNumber, string externalKey, System.Nullable<long> inspector_id) {
            return base.Channel.FSSPRequestMain(zipQuery, zipName, typeQuery, mainDocumentNumber, fssp_senderdepartment, fssp_receiverdepartment, DocumentCaseNumber, externalKey, inspector_id);
        }
        
        public string FSSPRequestMainCancel(byte[] zipQuery, string zipName, string typeQuery, string mainDocumentNumber, string fssp_senderdepartment, string fssp_receiverdepartment, string DocumentCaseNumber, string externalKey, int typeCancel, System.Nullable<long> inspector_id) {
            return base.Channel.FSSPRequestMainCancel(zipQuery, zipName, typeQuery, mainDocumentNumber, fssp_senderdepartment, fssp_receiverdepartment, DocumentCaseNumber, externalKey, typeCancel, inspector_id);
        }
        
        public string SendRequestSmev3(string requestXml, string typeQuery) {
            return base.Channel.SendRequestSmev3(requestXml, typeQuery);
        }
        
        public string GetRequestSmev3(out string pguId, string path) {
            return base.Channel.GetRequestSmev3(out pguId, path);
        }
        
        public string GetRequestRSmev3(out string pguId, string path) {
            return base.Channel.GetRequestRSmev3(out pguId, path);
        }
        
        public string SendResponseSmev3(string responseXml, string replyTo) {
            return base.Channel.SendResponseSmev3(responseXml, replyTo);
        }
        
        public string RequestReplaceGISGMPCertificate(string thumbprint) {
            return base.Channel.RequestReplaceGISGMPCertificate(thumbprint);
        }
        
        public string FSSPRequestCancel(long FSSPRequestService_Id, long inspector_Id, string reason, string reasonShort, int type, System.Nullable<decimal> sum, System.Nullable<System.DateTime> payDate) {
            return base.Channel.FSSPRequestCancel(FSSPRequestService_Id, inspector_Id, reason, reasonShort, type, sum, payDate);
        }
        
        public byte[] SignEsiaMessage(byte[] msgBytes) {
            return base.Channel.SignEsiaMessage(msgBytes);
        }
        
        public byte[] GetCadesSign(string base64Message, string signedXml) {
            return base.Channel.GetCadesSign(base64Message, signedXml);
        }
    }
}

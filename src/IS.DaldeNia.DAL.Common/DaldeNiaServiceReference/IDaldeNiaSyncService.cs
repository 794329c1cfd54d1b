namespace IS.DaldeNia.DAL.Common.DaldeNiaServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Microsoft.ServiceModel.Samples", ConfigurationName="DaldeNiaServiceReference.IDaldeNiaSyncService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IDaldeNiaSyncService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/CheckVersion", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/CheckVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/CheckVersionWCFSQLExceptionFault" +
            "", Name="WCFSQLException")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Exception), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/CheckVersionExceptionFault" +
            "", Name="Exception", Namespace="http://schemas.datacontract.org/2004/07/System")]
        string CheckVersion(long inspectorate_Id, int inspectorateCode, string inspector, System.Nullable<int> dbVersion, System.Nullable<int> dbregionCode, System.Nullable<int> dbinspectorateCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetMinVersion", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetMinVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetMinVersionWCFSQLExceptio" +
            "nFault", Name="WCFSQLException")]
        long GetMinVersion(string tableName, long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/UploadPackage", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/UploadPackageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/UploadPackageWCFSQLException" +
            "Fault", Name="WCFSQLException")]
        System.Collections.Generic.List<IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.ServerResult> UploadPackage(string tableName, long inspectorate_Id, bool optimize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetPackage", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetPackageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetPackageWCFSQLExceptionFau" +
            "lt", Name="WCFSQLException")]
        void GetPackage(string tableName, long inspectorate_Id, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PrepareDownloadTable", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PrepareDownloadTableRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PrepareDownloadTableWCFSQLExcep" +
            "tionFault", Name="WCFSQLException")]
        int PrepareDownloadTable(string tableName, long inspectorate_Id, long minVersion, int inspectorateCode, bool isFull, bool regionOnly, byte[] lastTimestamp);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadPackage", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadPackageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadPackageWCFSQLExceptio" +
            "nFault", Name="WCFSQLException")]
        byte[] DownloadPackage(string tableName, long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/UploadFinish", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/UploadFinishResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/UploadFinishWCFSQLExceptionFau" +
            "lt", Name="WCFSQLException")]
        bool UploadFinish(long inspectorate_Id, int inspectorateCode, string inspector, bool isCorrect);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadFinish", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadFinishResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadFinishWCFSQLException" +
            "Fault", Name="WCFSQLException")]
        bool DownloadFinish(long inspectorate_Id, int inspectorateCode, string inspector, bool isCorrect, string errorText);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/Ping", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PingWCFSQLExceptionFault" +
            "", Name="WCFSQLException")]
        bool Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetServiceVersion", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetServiceVersionRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetServiceVersionWCFSQLExcep" +
            "tionFault", Name="WCFSQLException")]
        string GetServiceVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetServiceFolder", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetServiceFolderRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetServiceFolderWCFSQLExcep" +
            "tionFault", Name="WCFSQLException")]
        string GetServiceFolder();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetFileNames", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetFileNamesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetFileNamesWCFSQLExceptio" +
            "nFault", Name="WCFSQLException")]
        System.Collections.Generic.List<string> GetFileNames(string InspectorateCode, long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PrepareFile", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PrepareFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/PrepareFileWCFSQLExceptionF" +
            "ault", Name="WCFSQLException")]
        void PrepareFile(string fileName, string InspectorateCode, long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadPackageOfFile", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadPackageOfFileRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DownloadPackageOfFileWCFSQLE" +
            "xceptionFault", Name="WCFSQLException")]
        byte[] DownloadPackageOfFile(long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DeleteDownloadedFile", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DeleteDownloadedFileResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/DeleteDownloadedFileWCFSQLEx" +
            "ceptionFault", Name="WCFSQLException")]
        bool DeleteDownloadedFile(string fileName, string InspectorateCode, long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/CheckFiles", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/CheckFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/CheckFilesWCFSQLExceptionFa" +
            "ult", Name="WCFSQLException")]
        System.Collections.Generic.List<string> CheckFiles(System.Collections.Generic.List<string> startList, string InspectorateCode, long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetPackageOfFile", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetPackageOfFileRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/GetPackageOfFileWCFSQLExce" +
            "ptionFault", Name="WCFSQLException")]
        void GetPackageOfFile(byte[] data, long inspectorate_Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/SaveFile", ReplyAction="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/SaveFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(IS.DaldeNia.DAL.Common.DaldeNiaServiceReference.WCFSQLException), Action="http://Microsoft.ServiceModel.Samples/IDaldeNiaSyncService/SaveFileWCFSQLExceptionFa" +
            "ult", Name="WCFSQLException")]
        bool SaveFile(string filename, string InspectorateCode, long inspectorate_Id);
    }
}

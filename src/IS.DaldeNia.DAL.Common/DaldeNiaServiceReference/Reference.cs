namespace IS.DaldeNia.DAL.Common.DaldeNiaServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoteFileInfo", Namespace="http://Microsoft.ServiceModel.Samples")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.IO.Stream))]
    public class RemoteFileInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] FileByteStreamField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true)) {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Length {
            get {
                return this.LengthField;
            }
            set {
                if ((this.LengthField.Equals(value) != true)) {
                    this.LengthField = value;
                    this.RaisePropertyChanged("Length");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] FileByteStream {
            get {
                return this.FileByteStreamField;
            }
            set {
                if ((object.ReferenceEquals(this.FileByteStreamField, value) != true)) {
                    this.FileByteStreamField = value;
                    this.RaisePropertyChanged("FileByteStream");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WCFSQLException", Namespace="http://Microsoft.ServiceModel.Samples")]
    [System.SerializableAttribute()]
    public class WCFSQLException : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WCFSQLErrorField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WCFSQLError {
            get {
                return this.WCFSQLErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.WCFSQLErrorField, value) != true)) {
                    this.WCFSQLErrorField = value;
                    this.RaisePropertyChanged("WCFSQLError");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerResult", Namespace="http://Microsoft.ServiceModel.Samples")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IS.DaldeNia.Platform.SyncDB.ServerResultConsts))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WCFSQLException))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Exception))]
    public class ServerResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] LastTimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberRecordsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private IS.DaldeNia.Platform.SyncDB.ServerResultConsts ResultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object ValueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] LastTimestamp {
            get {
                return this.LastTimestampField;
            }
            set {
                if ((object.ReferenceEquals(this.LastTimestampField, value) != true)) {
                    this.LastTimestampField = value;
                    this.RaisePropertyChanged("LastTimestamp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberRecords {
            get {
                return this.NumberRecordsField;
            }
            set {
                if ((this.NumberRecordsField.Equals(value) != true)) {
                    this.NumberRecordsField = value;
                    this.RaisePropertyChanged("NumberRecords");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IS.DaldeNia.Platform.SyncDB.ServerResultConsts Result {
            get {
                return this.ResultField;
            }
            set {
                if ((this.ResultField.Equals(value) != true)) {
                    this.ResultField = value;
                    this.RaisePropertyChanged("Result");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Value {
            get {
                return this.ValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueField, value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DaldeNiaSyncServiceClient : System.ServiceModel.ClientBase<IDaldeNiaSyncService>, IDaldeNiaSyncService {
        public DaldeNiaSyncServiceClient() {
        }
        
        public DaldeNiaSyncServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DaldeNiaSyncServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DaldeNiaSyncServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DaldeNiaSyncServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string CheckVersion(long inspectorate_Id, int inspectorateCode, string inspector, System.Nullable<int> dbVersion, System.Nullable<int> dbregionCode, System.Nullable<int> dbinspectorateCode) {
            return base.Channel.CheckVersion(inspectorate_Id, inspectorateCode, inspector, dbVersion, dbregionCode, dbinspectorateCode);
        }
        
        public long GetMinVersion(string tableName, long inspectorate_Id) {
            return base.Channel.GetMinVersion(tableName, inspectorate_Id);
        }
        
        public System.Collections.Generic.List<ServerResult> UploadPackage(string tableName, long inspectorate_Id, bool optimize) {
            return base.Channel.UploadPackage(tableName, inspectorate_Id, optimize);
        }
        
        public void GetPackage(string tableName, long inspectorate_Id, byte[] data) {
            base.Channel.GetPackage(tableName, inspectorate_Id, data);
        }
        
        public int PrepareDownloadTable(string tableName, long inspectorate_Id, long minVersion, int inspectorateCode, bool isFull, bool regionOnly, byte[] lastTimestamp) {
            return base.Channel.PrepareDownloadTable(tableName, inspectorate_Id, minVersion, inspectorateCode, isFull, regionOnly, lastTimestamp);
        }
        
        public byte[] DownloadPackage(string tableName, long inspectorate_Id) {
            return base.Channel.DownloadPackage(tableName, inspectorate_Id);
        }
        
        public bool UploadFinish(long inspectorate_Id, int inspectorateCode, string inspector, bool isCorrect) {
            return base.Channel.UploadFinish(inspectorate_Id, inspectorateCode, inspector, isCorrect);
        }
        
        public bool DownloadFinish(long inspectorate_Id, int inspectorateCode, string inspector, bool isCorrect, string errorText) {
            return base.Channel.DownloadFinish(inspectorate_Id, inspectorateCode, inspector, isCorrect, errorText);
        }
        
        public bool Ping() {
            return base.Channel.Ping();
        }
        
        public string GetServiceVersion() {
            return base.Channel.GetServiceVersion();
        }
        
        public string GetServiceFolder() {
            return base.Channel.GetServiceFolder();
        }
        
        public System.Collections.Generic.List<string> GetFileNames(string InspectorateCode, long inspectorate_Id) {
            return base.Channel.GetFileNames(InspectorateCode, inspectorate_Id);
        }
        
        public void PrepareFile(string fileName, string InspectorateCode, long inspectorate_Id) {
            base.Channel.PrepareFile(fileName, InspectorateCode, inspectorate_Id);
        }
        
        public byte[] DownloadPackageOfFile(long inspectorate_Id) {
            return base.Channel.DownloadPackageOfFile(inspectorate_Id);
        }
        
        public System.Collections.Generic.List<string> CheckFiles(System.Collections.Generic.List<string> startList, string InspectorateCode, long inspectorate_Id) {
            return base.Channel.CheckFiles(startList, InspectorateCode, inspectorate_Id);
        }
        
        public void GetPackageOfFile(byte[] data, long inspectorate_Id) {
            base.Channel.GetPackageOfFile(data, inspectorate_Id);
        }
        
        public bool SaveFile(string filename, string InspectorateCode, long inspectorate_Id) {
            return base.Channel.SaveFile(filename, InspectorateCode, inspectorate_Id);
        }
        
        public bool DeleteDownloadedFile(string fileName, string InspectorateCode, long inspectorate_Id) {
            return base.Channel.DeleteDownloadedFile(fileName, InspectorateCode, inspectorate_Id);
        }
    }
}

namespace KSuiteService.Analytics {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="analyticsSoap", Namespace="http://www.obnovel.to/")]
    public class analytics : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback StartSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSessionDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback EndSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback RecordDeviceActionOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public analytics() {
            this.Url = global::KSuiteService.Properties.Settings.Default.KSuiteService_Analytics_analytics;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event StartSessionCompletedEventHandler StartSessionCompleted;
        
        /// <remarks/>
        public event UpdateSessionDataCompletedEventHandler UpdateSessionDataCompleted;
        
        /// <remarks/>
        public event EndSessionCompletedEventHandler EndSessionCompleted;
        
        /// <remarks/>
        public event RecordDeviceActionCompletedEventHandler RecordDeviceActionCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.obnovel.to/StartSession", RequestNamespace="http://www.obnovel.to/", ResponseNamespace="http://www.obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long StartSession(string i_clientOperatingSystem, int i_screenWidth, int i_screenHeight, int i_KSuiteWidth, int i_KSuiteHeight, string i_KSuiteVersion) {
            object[] results = this.Invoke("StartSession", new object[] {
                        i_clientOperatingSystem,
                        i_screenWidth,
                        i_screenHeight,
                        i_KSuiteWidth,
                        i_KSuiteHeight,
                        i_KSuiteVersion});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        public void StartSessionAsync(string i_clientOperatingSystem, int i_screenWidth, int i_screenHeight, int i_KSuiteWidth, int i_KSuiteHeight, string i_KSuiteVersion) {
            this.StartSessionAsync(i_clientOperatingSystem, i_screenWidth, i_screenHeight, i_KSuiteWidth, i_KSuiteHeight, i_KSuiteVersion, null);
        }
        
        /// <remarks/>
        public void StartSessionAsync(string i_clientOperatingSystem, int i_screenWidth, int i_screenHeight, int i_KSuiteWidth, int i_KSuiteHeight, string i_KSuiteVersion, object userState) {
            if ((this.StartSessionOperationCompleted == null)) {
                this.StartSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStartSessionOperationCompleted);
            }
            this.InvokeAsync("StartSession", new object[] {
                        i_clientOperatingSystem,
                        i_screenWidth,
                        i_screenHeight,
                        i_KSuiteWidth,
                        i_KSuiteHeight,
                        i_KSuiteVersion}, this.StartSessionOperationCompleted, userState);
        }
        
        private void OnStartSessionOperationCompleted(object arg) {
            if ((this.StartSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StartSessionCompleted(this, new StartSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.obnovel.to/UpdateSessionData", RequestNamespace="http://www.obnovel.to/", ResponseNamespace="http://www.obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateSessionData(long i_sessionID, int i_screenWidth, int i_screenHeight, int i_KSuiteWidth, int i_KSuiteHeight) {
            object[] results = this.Invoke("UpdateSessionData", new object[] {
                        i_sessionID,
                        i_screenWidth,
                        i_screenHeight,
                        i_KSuiteWidth,
                        i_KSuiteHeight});
        }
        
        /// <remarks/>
        public void UpdateSessionDataAsync(long i_sessionID, int i_screenWidth, int i_screenHeight, int i_KSuiteWidth, int i_KSuiteHeight) {
            this.UpdateSessionDataAsync(i_sessionID, i_screenWidth, i_screenHeight, i_KSuiteWidth, i_KSuiteHeight, null);
        }
        
        /// <remarks/>
        public void UpdateSessionDataAsync(long i_sessionID, int i_screenWidth, int i_screenHeight, int i_KSuiteWidth, int i_KSuiteHeight, object userState) {
            if ((this.UpdateSessionDataOperationCompleted == null)) {
                this.UpdateSessionDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSessionDataOperationCompleted);
            }
            this.InvokeAsync("UpdateSessionData", new object[] {
                        i_sessionID,
                        i_screenWidth,
                        i_screenHeight,
                        i_KSuiteWidth,
                        i_KSuiteHeight}, this.UpdateSessionDataOperationCompleted, userState);
        }
        
        private void OnUpdateSessionDataOperationCompleted(object arg) {
            if ((this.UpdateSessionDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSessionDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.obnovel.to/EndSession", RequestNamespace="http://www.obnovel.to/", ResponseNamespace="http://www.obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndSession(long i_sessionID) {
            object[] results = this.Invoke("EndSession", new object[] {
                        i_sessionID});
        }
        
        /// <remarks/>
        public void EndSessionAsync(long i_sessionID) {
            this.EndSessionAsync(i_sessionID, null);
        }
        
        /// <remarks/>
        public void EndSessionAsync(long i_sessionID, object userState) {
            if ((this.EndSessionOperationCompleted == null)) {
                this.EndSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEndSessionOperationCompleted);
            }
            this.InvokeAsync("EndSession", new object[] {
                        i_sessionID}, this.EndSessionOperationCompleted, userState);
        }
        
        private void OnEndSessionOperationCompleted(object arg) {
            if ((this.EndSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EndSessionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.obnovel.to/RecordDeviceAction", RequestNamespace="http://www.obnovel.to/", ResponseNamespace="http://www.obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RecordDeviceAction(long i_sessionID, string i_deviceSerialNumber, string i_actionDescription, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> i_pluginID) {
            object[] results = this.Invoke("RecordDeviceAction", new object[] {
                        i_sessionID,
                        i_deviceSerialNumber,
                        i_actionDescription,
                        i_pluginID});
        }
        
        /// <remarks/>
        public void RecordDeviceActionAsync(long i_sessionID, string i_deviceSerialNumber, string i_actionDescription, System.Nullable<int> i_pluginID) {
            this.RecordDeviceActionAsync(i_sessionID, i_deviceSerialNumber, i_actionDescription, i_pluginID, null);
        }
        
        /// <remarks/>
        public void RecordDeviceActionAsync(long i_sessionID, string i_deviceSerialNumber, string i_actionDescription, System.Nullable<int> i_pluginID, object userState) {
            if ((this.RecordDeviceActionOperationCompleted == null)) {
                this.RecordDeviceActionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRecordDeviceActionOperationCompleted);
            }
            this.InvokeAsync("RecordDeviceAction", new object[] {
                        i_sessionID,
                        i_deviceSerialNumber,
                        i_actionDescription,
                        i_pluginID}, this.RecordDeviceActionOperationCompleted, userState);
        }
        
        private void OnRecordDeviceActionOperationCompleted(object arg) {
            if ((this.RecordDeviceActionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RecordDeviceActionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StartSessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StartSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public long Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((long)(this.results[0]));
            }
        }
    }
}

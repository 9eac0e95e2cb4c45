#pragma warning disable 1591

namespace KSuiteService.KV2ProtServices {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Kv2protSoap", Namespace="http://obnovel.to/")]
    public partial class Kv2prot : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback pck_d1OperationCompleted;
        
        private System.Threading.SendOrPostCallback pck_d2OperationCompleted;
        
        private System.Threading.SendOrPostCallback sendsetuplogOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public Kv2prot() {
            this.Url = global::KSuiteService.Properties.Settings.Default.KSuiteService_KV2ProtServices_Kv2prot;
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
        public event pck_d1CompletedEventHandler pck_d1Completed;
        
        /// <remarks/>
        public event pck_d2CompletedEventHandler pck_d2Completed;
        
        /// <remarks/>
        public event sendsetuplogCompletedEventHandler sendsetuplogCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/pck_d1", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int pck_d1(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] CPK_D1, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] CPK_S1, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("pck_d1", new object[] {
                        id_sn,
                        CPK_D1,
                        CPK_S1,
                        sign});
            CPK_S1 = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void pck_d1Async(string id_sn, byte[] CPK_D1, byte[] CPK_S1, byte[] sign) {
            this.pck_d1Async(id_sn, CPK_D1, CPK_S1, sign, null);
        }
        
        /// <remarks/>
        public void pck_d1Async(string id_sn, byte[] CPK_D1, byte[] CPK_S1, byte[] sign, object userState) {
            if ((this.pck_d1OperationCompleted == null)) {
                this.pck_d1OperationCompleted = new System.Threading.SendOrPostCallback(this.Onpck_d1OperationCompleted);
            }
            this.InvokeAsync("pck_d1", new object[] {
                        id_sn,
                        CPK_D1,
                        CPK_S1,
                        sign}, this.pck_d1OperationCompleted, userState);
        }
        
        private void Onpck_d1OperationCompleted(object arg) {
            if ((this.pck_d1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pck_d1Completed(this, new pck_d1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/pck_d2", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int pck_d2(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] CPK_D2, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] CPK_S2, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] Protocol, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("pck_d2", new object[] {
                        id_sn,
                        CPK_D2,
                        CPK_S2,
                        Protocol,
                        sign});
            CPK_S2 = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void pck_d2Async(string id_sn, byte[] CPK_D2, byte[] CPK_S2, byte[] Protocol, byte[] sign) {
            this.pck_d2Async(id_sn, CPK_D2, CPK_S2, Protocol, sign, null);
        }
        
        /// <remarks/>
        public void pck_d2Async(string id_sn, byte[] CPK_D2, byte[] CPK_S2, byte[] Protocol, byte[] sign, object userState) {
            if ((this.pck_d2OperationCompleted == null)) {
                this.pck_d2OperationCompleted = new System.Threading.SendOrPostCallback(this.Onpck_d2OperationCompleted);
            }
            this.InvokeAsync("pck_d2", new object[] {
                        id_sn,
                        CPK_D2,
                        CPK_S2,
                        Protocol,
                        sign}, this.pck_d2OperationCompleted, userState);
        }
        
        private void Onpck_d2OperationCompleted(object arg) {
            if ((this.pck_d2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pck_d2Completed(this, new pck_d2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sendsetuplog", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendsetuplog(string id_sn, string log_code, string log_text, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("sendsetuplog", new object[] {
                        id_sn,
                        log_code,
                        log_text,
                        sign});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void sendsetuplogAsync(string id_sn, string log_code, string log_text, byte[] sign) {
            this.sendsetuplogAsync(id_sn, log_code, log_text, sign, null);
        }
        
        /// <remarks/>
        public void sendsetuplogAsync(string id_sn, string log_code, string log_text, byte[] sign, object userState) {
            if ((this.sendsetuplogOperationCompleted == null)) {
                this.sendsetuplogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendsetuplogOperationCompleted);
            }
            this.InvokeAsync("sendsetuplog", new object[] {
                        id_sn,
                        log_code,
                        log_text,
                        sign}, this.sendsetuplogOperationCompleted, userState);
        }
        
        private void OnsendsetuplogOperationCompleted(object arg) {
            if ((this.sendsetuplogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendsetuplogCompleted(this, new sendsetuplogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    public partial class pck_d1CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal pck_d1CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public byte[] CPK_S1 {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class pck_d2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal pck_d2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public byte[] CPK_S2 {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class sendsetuplogCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal sendsetuplogCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591

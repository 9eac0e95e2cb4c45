namespace KSuiteService.KTAGServices {
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ktagSoap", Namespace="http://obnovel.to/")]
    public class ktag : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getseedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getserverdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback authOperationCompleted;
        
        private System.Threading.SendOrPostCallback gptOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_abbOperationCompleted;
        
        private System.Threading.SendOrPostCallback t71lenOperationCompleted;
        
        private System.Threading.SendOrPostCallback t71fileOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendata1OperationCompleted;
        
        private System.Threading.SendOrPostCallback sendata2OperationCompleted;
        
        private System.Threading.SendOrPostCallback sendata3OperationCompleted;
        
        private System.Threading.SendOrPostCallback t72lenOperationCompleted;
        
        private System.Threading.SendOrPostCallback t72fileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getksuiteinfofilelengthOperationCompleted;
        
        private System.Threading.SendOrPostCallback getksuiteupdinfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getksuitefileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getinfofilelengthOperationCompleted;
        
        private System.Threading.SendOrPostCallback getupdinfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback istosdownloadenabledOperationCompleted;
        
        private System.Threading.SendOrPostCallback slfOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkcfgOperationCompleted;
        
        private System.Threading.SendOrPostCallback getcfgOperationCompleted;
        
        private System.Threading.SendOrPostCallback remcfgOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkcfg72OperationCompleted;
        
        private System.Threading.SendOrPostCallback getcfg72OperationCompleted;
        
        private System.Threading.SendOrPostCallback remcfg72OperationCompleted;
        
        private System.Threading.SendOrPostCallback seed_keyOperationCompleted;
        
        private System.Threading.SendOrPostCallback usr_registeredOperationCompleted;
        
        private System.Threading.SendOrPostCallback check_emailOperationCompleted;
        
        private System.Threading.SendOrPostCallback reguserOperationCompleted;
        
        private System.Threading.SendOrPostCallback register_userOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_registered_user_logo_imageOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_registered_user_dataOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_registered_user_id_by_device_snOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendverinfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback sfbkOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendsetuplogOperationCompleted;

        private System.Threading.SendOrPostCallback get_subscription_infoOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        public ktag() {
            this.Url = global::KSuiteService.Properties.Settings.Default.KSuiteService_KTAGServices_ktag;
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
        
        public event getseedCompletedEventHandler getseedCompleted;
        
        public event getserverdateCompletedEventHandler getserverdateCompleted;
        
        public event authCompletedEventHandler authCompleted;
        
        public event gptCompletedEventHandler gptCompleted;
        
        public event get_abbCompletedEventHandler get_abbCompleted;
        
        public event t71lenCompletedEventHandler t71lenCompleted;
        
        public event t71fileCompletedEventHandler t71fileCompleted;
        
        public event sendata1CompletedEventHandler sendata1Completed;
        
        public event sendata2CompletedEventHandler sendata2Completed;
        
        public event sendata3CompletedEventHandler sendata3Completed;
        
        public event t72lenCompletedEventHandler t72lenCompleted;
        
        public event t72fileCompletedEventHandler t72fileCompleted;
        
        public event getksuiteinfofilelengthCompletedEventHandler getksuiteinfofilelengthCompleted;
        
        public event getksuiteupdinfoCompletedEventHandler getksuiteupdinfoCompleted;
        
        public event getksuitefileCompletedEventHandler getksuitefileCompleted;
        
        public event getinfofilelengthCompletedEventHandler getinfofilelengthCompleted;
        
        public event getupdinfoCompletedEventHandler getupdinfoCompleted;
        
        public event getfileCompletedEventHandler getfileCompleted;
        
        public event istosdownloadenabledCompletedEventHandler istosdownloadenabledCompleted;
        
        public event slfCompletedEventHandler slfCompleted;
        
        public event checkcfgCompletedEventHandler checkcfgCompleted;
        
        public event getcfgCompletedEventHandler getcfgCompleted;
        
        public event remcfgCompletedEventHandler remcfgCompleted;
        
        public event checkcfg72CompletedEventHandler checkcfg72Completed;
        
        public event getcfg72CompletedEventHandler getcfg72Completed;
        
        public event remcfg72CompletedEventHandler remcfg72Completed;
        
        public event seed_keyCompletedEventHandler seed_keyCompleted;
        
        public event usr_registeredCompletedEventHandler usr_registeredCompleted;
        
        public event check_emailCompletedEventHandler check_emailCompleted;
        
        public event reguserCompletedEventHandler reguserCompleted;
        
        public event register_userCompletedEventHandler register_userCompleted;
        
        public event get_registered_user_logo_imageCompletedEventHandler get_registered_user_logo_imageCompleted;
        
        public event get_registered_user_dataCompletedEventHandler get_registered_user_dataCompleted;
        
        public event get_registered_user_id_by_device_snCompletedEventHandler get_registered_user_id_by_device_snCompleted;
        
        public event sendverinfoCompletedEventHandler sendverinfoCompleted;
        
        public event sfbkCompletedEventHandler sfbkCompleted;
        
        public event sendsetuplogCompletedEventHandler sendsetuplogCompleted;

        public event get_subscription_infoCompletedEventHandler get_subscription_infoCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getseed", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long getseed() {
            object[] results = this.Invoke("getseed", new object[0]);
            return ((long)(results[0]));
        }
        
        public void getseedAsync() {
            this.getseedAsync(null);
        }
        
        public void getseedAsync(object userState) {
            if ((this.getseedOperationCompleted == null)) {
                this.getseedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetseedOperationCompleted);
            }
            this.InvokeAsync("getseed", new object[0], this.getseedOperationCompleted, userState);
        }
        
        private void OngetseedOperationCompleted(object arg) {
            if ((this.getseedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getseedCompleted(this, new getseedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getserverdate", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getserverdate() {
            object[] results = this.Invoke("getserverdate", new object[0]);
            return ((byte[])(results[0]));
        }
        
        public void getserverdateAsync() {
            this.getserverdateAsync(null);
        }
        
        public void getserverdateAsync(object userState) {
            if ((this.getserverdateOperationCompleted == null)) {
                this.getserverdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetserverdateOperationCompleted);
            }
            this.InvokeAsync("getserverdate", new object[0], this.getserverdateOperationCompleted, userState);
        }
        
        private void OngetserverdateOperationCompleted(object arg) {
            if ((this.getserverdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getserverdateCompleted(this, new getserverdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/auth", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int auth(string id_sn, string prd_cat, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("auth", new object[] {
                        id_sn,
                        prd_cat,
                        sign});
            return ((int)(results[0]));
        }
        
        public void authAsync(string id_sn, string prd_cat, byte[] sign) {
            this.authAsync(id_sn, prd_cat, sign, null);
        }
        
        public void authAsync(string id_sn, string prd_cat, byte[] sign, object userState) {
            if ((this.authOperationCompleted == null)) {
                this.authOperationCompleted = new System.Threading.SendOrPostCallback(this.OnauthOperationCompleted);
            }
            this.InvokeAsync("auth", new object[] {
                        id_sn,
                        prd_cat,
                        sign}, this.authOperationCompleted, userState);
        }
        
        private void OnauthOperationCompleted(object arg) {
            if ((this.authCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.authCompleted(this, new authCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/gpt", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int gpt(string id_sn, string prd_cat, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, ref string data) {
            object[] results = this.Invoke("gpt", new object[] {
                        id_sn,
                        prd_cat,
                        sign,
                        data});
            data = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void gptAsync(string id_sn, string prd_cat, byte[] sign, string data) {
            this.gptAsync(id_sn, prd_cat, sign, data, null);
        }
        
        public void gptAsync(string id_sn, string prd_cat, byte[] sign, string data, object userState) {
            if ((this.gptOperationCompleted == null)) {
                this.gptOperationCompleted = new System.Threading.SendOrPostCallback(this.OngptOperationCompleted);
            }
            this.InvokeAsync("gpt", new object[] {
                        id_sn,
                        prd_cat,
                        sign,
                        data}, this.gptOperationCompleted, userState);
        }
        
        private void OngptOperationCompleted(object arg) {
            if ((this.gptCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.gptCompleted(this, new gptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/get_abb", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string get_abb(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("get_abb", new object[] {
                        id_sn,
                        sign});
            return ((string)(results[0]));
        }
        
        public void get_abbAsync(string id_sn, byte[] sign) {
            this.get_abbAsync(id_sn, sign, null);
        }
        
        public void get_abbAsync(string id_sn, byte[] sign, object userState) {
            if ((this.get_abbOperationCompleted == null)) {
                this.get_abbOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_abbOperationCompleted);
            }
            this.InvokeAsync("get_abb", new object[] {
                        id_sn,
                        sign}, this.get_abbOperationCompleted, userState);
        }
        
        private void Onget_abbOperationCompleted(object arg) {
            if ((this.get_abbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_abbCompleted(this, new get_abbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/t71len", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long t71len(string id_sn) {
            object[] results = this.Invoke("t71len", new object[] {
                        id_sn});
            return ((long)(results[0]));
        }
        
        public void t71lenAsync(string id_sn) {
            this.t71lenAsync(id_sn, null);
        }
        
        public void t71lenAsync(string id_sn, object userState) {
            if ((this.t71lenOperationCompleted == null)) {
                this.t71lenOperationCompleted = new System.Threading.SendOrPostCallback(this.Ont71lenOperationCompleted);
            }
            this.InvokeAsync("t71len", new object[] {
                        id_sn}, this.t71lenOperationCompleted, userState);
        }
        
        private void Ont71lenOperationCompleted(object arg) {
            if ((this.t71lenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.t71lenCompleted(this, new t71lenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/t71file", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] t71file(int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string id_sn) {
            object[] results = this.Invoke("t71file", new object[] {
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn});
            md5 = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        public void t71fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn) {
            this.t71fileAsync(lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, id_sn, null);
        }
        
        public void t71fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, object userState) {
            if ((this.t71fileOperationCompleted == null)) {
                this.t71fileOperationCompleted = new System.Threading.SendOrPostCallback(this.Ont71fileOperationCompleted);
            }
            this.InvokeAsync("t71file", new object[] {
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn}, this.t71fileOperationCompleted, userState);
        }
        
        private void Ont71fileOperationCompleted(object arg) {
            if ((this.t71fileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.t71fileCompleted(this, new t71fileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sendata1", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendata1(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data1) {
            object[] results = this.Invoke("sendata1", new object[] {
                        id_sn,
                        data1});
            return ((int)(results[0]));
        }
        
        public void sendata1Async(string id_sn, byte[] data1) {
            this.sendata1Async(id_sn, data1, null);
        }
        
        public void sendata1Async(string id_sn, byte[] data1, object userState) {
            if ((this.sendata1OperationCompleted == null)) {
                this.sendata1OperationCompleted = new System.Threading.SendOrPostCallback(this.Onsendata1OperationCompleted);
            }
            this.InvokeAsync("sendata1", new object[] {
                        id_sn,
                        data1}, this.sendata1OperationCompleted, userState);
        }
        
        private void Onsendata1OperationCompleted(object arg) {
            if ((this.sendata1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendata1Completed(this, new sendata1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sendata2", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendata2(string id_sn, string data2) {
            object[] results = this.Invoke("sendata2", new object[] {
                        id_sn,
                        data2});
            return ((int)(results[0]));
        }
        
        public void sendata2Async(string id_sn, string data2) {
            this.sendata2Async(id_sn, data2, null);
        }
        
        public void sendata2Async(string id_sn, string data2, object userState) {
            if ((this.sendata2OperationCompleted == null)) {
                this.sendata2OperationCompleted = new System.Threading.SendOrPostCallback(this.Onsendata2OperationCompleted);
            }
            this.InvokeAsync("sendata2", new object[] {
                        id_sn,
                        data2}, this.sendata2OperationCompleted, userState);
        }
        
        private void Onsendata2OperationCompleted(object arg) {
            if ((this.sendata2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendata2Completed(this, new sendata2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sendata3", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendata3(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data1) {
            object[] results = this.Invoke("sendata3", new object[] {
                        id_sn,
                        data1});
            return ((int)(results[0]));
        }
        
        public void sendata3Async(string id_sn, byte[] data1) {
            this.sendata3Async(id_sn, data1, null);
        }
        
        public void sendata3Async(string id_sn, byte[] data1, object userState) {
            if ((this.sendata3OperationCompleted == null)) {
                this.sendata3OperationCompleted = new System.Threading.SendOrPostCallback(this.Onsendata3OperationCompleted);
            }
            this.InvokeAsync("sendata3", new object[] {
                        id_sn,
                        data1}, this.sendata3OperationCompleted, userState);
        }
        
        private void Onsendata3OperationCompleted(object arg) {
            if ((this.sendata3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendata3Completed(this, new sendata3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/t72len", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long t72len(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, string mode) {
            object[] results = this.Invoke("t72len", new object[] {
                        id_sn,
                        sign,
                        mode});
            return ((long)(results[0]));
        }
        
        public void t72lenAsync(string id_sn, byte[] sign, string mode) {
            this.t72lenAsync(id_sn, sign, mode, null);
        }
        
        public void t72lenAsync(string id_sn, byte[] sign, string mode, object userState) {
            if ((this.t72lenOperationCompleted == null)) {
                this.t72lenOperationCompleted = new System.Threading.SendOrPostCallback(this.Ont72lenOperationCompleted);
            }
            this.InvokeAsync("t72len", new object[] {
                        id_sn,
                        sign,
                        mode}, this.t72lenOperationCompleted, userState);
        }
        
        private void Ont72lenOperationCompleted(object arg) {
            if ((this.t72lenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.t72lenCompleted(this, new t72lenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/t72file", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] t72file(int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, string mode) {
            object[] results = this.Invoke("t72file", new object[] {
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn,
                        sign,
                        mode});
            md5 = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        public void t72fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, byte[] sign, string mode) {
            this.t72fileAsync(lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, id_sn, sign, mode, null);
        }
        
        public void t72fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, byte[] sign, string mode, object userState) {
            if ((this.t72fileOperationCompleted == null)) {
                this.t72fileOperationCompleted = new System.Threading.SendOrPostCallback(this.Ont72fileOperationCompleted);
            }
            this.InvokeAsync("t72file", new object[] {
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn,
                        sign,
                        mode}, this.t72fileOperationCompleted, userState);
        }
        
        private void Ont72fileOperationCompleted(object arg) {
            if ((this.t72fileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.t72fileCompleted(this, new t72fileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getksuiteinfofilelength", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long getksuiteinfofilelength(string id_sn) {
            object[] results = this.Invoke("getksuiteinfofilelength", new object[] {
                        id_sn});
            return ((long)(results[0]));
        }
        
        public void getksuiteinfofilelengthAsync(string id_sn) {
            this.getksuiteinfofilelengthAsync(id_sn, null);
        }
        
        public void getksuiteinfofilelengthAsync(string id_sn, object userState) {
            if ((this.getksuiteinfofilelengthOperationCompleted == null)) {
                this.getksuiteinfofilelengthOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetksuiteinfofilelengthOperationCompleted);
            }
            this.InvokeAsync("getksuiteinfofilelength", new object[] {
                        id_sn}, this.getksuiteinfofilelengthOperationCompleted, userState);
        }
        
        private void OngetksuiteinfofilelengthOperationCompleted(object arg) {
            if ((this.getksuiteinfofilelengthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getksuiteinfofilelengthCompleted(this, new getksuiteinfofilelengthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getksuiteupdinfo", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getksuiteupdinfo(string id_sn) {
            object[] results = this.Invoke("getksuiteupdinfo", new object[] {
                        id_sn});
            return ((byte[])(results[0]));
        }
        
        public void getksuiteupdinfoAsync(string id_sn) {
            this.getksuiteupdinfoAsync(id_sn, null);
        }
        
        public void getksuiteupdinfoAsync(string id_sn, object userState) {
            if ((this.getksuiteupdinfoOperationCompleted == null)) {
                this.getksuiteupdinfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetksuiteupdinfoOperationCompleted);
            }
            this.InvokeAsync("getksuiteupdinfo", new object[] {
                        id_sn}, this.getksuiteupdinfoOperationCompleted, userState);
        }
        
        private void OngetksuiteupdinfoOperationCompleted(object arg) {
            if ((this.getksuiteupdinfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getksuiteupdinfoCompleted(this, new getksuiteupdinfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getksuitefile", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getksuitefile(string sezione, string nomefile, int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string id_sn) {
            object[] results = this.Invoke("getksuitefile", new object[] {
                        sezione,
                        nomefile,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn});
            md5 = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        public void getksuitefileAsync(string sezione, string nomefile, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn) {
            this.getksuitefileAsync(sezione, nomefile, lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, id_sn, null);
        }
        
        public void getksuitefileAsync(string sezione, string nomefile, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, object userState) {
            if ((this.getksuitefileOperationCompleted == null)) {
                this.getksuitefileOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetksuitefileOperationCompleted);
            }
            this.InvokeAsync("getksuitefile", new object[] {
                        sezione,
                        nomefile,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn}, this.getksuitefileOperationCompleted, userState);
        }
        
        private void OngetksuitefileOperationCompleted(object arg) {
            if ((this.getksuitefileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getksuitefileCompleted(this, new getksuitefileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getinfofilelength", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long getinfofilelength(string id_sn, string cat_prd, string otp) {
            object[] results = this.Invoke("getinfofilelength", new object[] {
                        id_sn,
                        cat_prd,
                        otp});
            return ((long)(results[0]));
        }
        
        public void getinfofilelengthAsync(string id_sn, string cat_prd, string otp) {
            this.getinfofilelengthAsync(id_sn, cat_prd, otp, null);
        }
        
        public void getinfofilelengthAsync(string id_sn, string cat_prd, string otp, object userState) {
            if ((this.getinfofilelengthOperationCompleted == null)) {
                this.getinfofilelengthOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetinfofilelengthOperationCompleted);
            }
            this.InvokeAsync("getinfofilelength", new object[] {
                        id_sn,
                        cat_prd,
                        otp}, this.getinfofilelengthOperationCompleted, userState);
        }
        
        private void OngetinfofilelengthOperationCompleted(object arg) {
            if ((this.getinfofilelengthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getinfofilelengthCompleted(this, new getinfofilelengthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getupdinfo", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getupdinfo(string id_sn, string cat_prd, string otp) {
            object[] results = this.Invoke("getupdinfo", new object[] {
                        id_sn,
                        cat_prd,
                        otp});
            return ((byte[])(results[0]));
        }
        
        public void getupdinfoAsync(string id_sn, string cat_prd, string otp) {
            this.getupdinfoAsync(id_sn, cat_prd, otp, null);
        }
        
        public void getupdinfoAsync(string id_sn, string cat_prd, string otp, object userState) {
            if ((this.getupdinfoOperationCompleted == null)) {
                this.getupdinfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetupdinfoOperationCompleted);
            }
            this.InvokeAsync("getupdinfo", new object[] {
                        id_sn,
                        cat_prd,
                        otp}, this.getupdinfoOperationCompleted, userState);
        }
        
        private void OngetupdinfoOperationCompleted(object arg) {
            if ((this.getupdinfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getupdinfoCompleted(this, new getupdinfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getfile", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getfile(string sezione, string nomefile, int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string id_sn, string cat_prd, string otp) {
            object[] results = this.Invoke("getfile", new object[] {
                        sezione,
                        nomefile,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn,
                        cat_prd,
                        otp});
            md5 = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        public void getfileAsync(string sezione, string nomefile, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, string cat_prd, string otp) {
            this.getfileAsync(sezione, nomefile, lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, id_sn, cat_prd, otp, null);
        }
        
        public void getfileAsync(string sezione, string nomefile, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, string cat_prd, string otp, object userState) {
            if ((this.getfileOperationCompleted == null)) {
                this.getfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetfileOperationCompleted);
            }
            this.InvokeAsync("getfile", new object[] {
                        sezione,
                        nomefile,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn,
                        cat_prd,
                        otp}, this.getfileOperationCompleted, userState);
        }
        
        private void OngetfileOperationCompleted(object arg) {
            if ((this.getfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getfileCompleted(this, new getfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/istosdownloadenabled", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long istosdownloadenabled(string id_sn, string cat_prd, string otp) {
            object[] results = this.Invoke("istosdownloadenabled", new object[] {
                        id_sn,
                        cat_prd,
                        otp});
            return ((long)(results[0]));
        }
        
        public void istosdownloadenabledAsync(string id_sn, string cat_prd, string otp) {
            this.istosdownloadenabledAsync(id_sn, cat_prd, otp, null);
        }
        
        public void istosdownloadenabledAsync(string id_sn, string cat_prd, string otp, object userState) {
            if ((this.istosdownloadenabledOperationCompleted == null)) {
                this.istosdownloadenabledOperationCompleted = new System.Threading.SendOrPostCallback(this.OnistosdownloadenabledOperationCompleted);
            }
            this.InvokeAsync("istosdownloadenabled", new object[] {
                        id_sn,
                        cat_prd,
                        otp}, this.istosdownloadenabledOperationCompleted, userState);
        }
        
        private void OnistosdownloadenabledOperationCompleted(object arg) {
            if ((this.istosdownloadenabledCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.istosdownloadenabledCompleted(this, new istosdownloadenabledCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/slf", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int slf(string id_sn, string otp, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] mem) {
            object[] results = this.Invoke("slf", new object[] {
                        id_sn,
                        otp,
                        mem});
            return ((int)(results[0]));
        }
        
        public void slfAsync(string id_sn, string otp, byte[] mem) {
            this.slfAsync(id_sn, otp, mem, null);
        }
        
        public void slfAsync(string id_sn, string otp, byte[] mem, object userState) {
            if ((this.slfOperationCompleted == null)) {
                this.slfOperationCompleted = new System.Threading.SendOrPostCallback(this.OnslfOperationCompleted);
            }
            this.InvokeAsync("slf", new object[] {
                        id_sn,
                        otp,
                        mem}, this.slfOperationCompleted, userState);
        }
        
        private void OnslfOperationCompleted(object arg) {
            if ((this.slfCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.slfCompleted(this, new slfCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/checkcfg", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long checkcfg(string ktsn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("checkcfg", new object[] {
                        ktsn,
                        sign});
            return ((long)(results[0]));
        }
        
        public void checkcfgAsync(string ktsn, byte[] sign) {
            this.checkcfgAsync(ktsn, sign, null);
        }
        
        public void checkcfgAsync(string ktsn, byte[] sign, object userState) {
            if ((this.checkcfgOperationCompleted == null)) {
                this.checkcfgOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckcfgOperationCompleted);
            }
            this.InvokeAsync("checkcfg", new object[] {
                        ktsn,
                        sign}, this.checkcfgOperationCompleted, userState);
        }
        
        private void OncheckcfgOperationCompleted(object arg) {
            if ((this.checkcfgCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkcfgCompleted(this, new checkcfgCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getcfg", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getcfg(string ktsn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("getcfg", new object[] {
                        ktsn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign});
            return ((byte[])(results[0]));
        }
        
        public void getcfgAsync(string ktsn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign) {
            this.getcfgAsync(ktsn, lunghezzasegmento, offsetSegmento, lunghezzaFile, sign, null);
        }
        
        public void getcfgAsync(string ktsn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign, object userState) {
            if ((this.getcfgOperationCompleted == null)) {
                this.getcfgOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetcfgOperationCompleted);
            }
            this.InvokeAsync("getcfg", new object[] {
                        ktsn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign}, this.getcfgOperationCompleted, userState);
        }
        
        private void OngetcfgOperationCompleted(object arg) {
            if ((this.getcfgCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getcfgCompleted(this, new getcfgCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/remcfg", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int remcfg(string ktsn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("remcfg", new object[] {
                        ktsn,
                        sign});
            return ((int)(results[0]));
        }
        
        public void remcfgAsync(string ktsn, byte[] sign) {
            this.remcfgAsync(ktsn, sign, null);
        }
        
        public void remcfgAsync(string ktsn, byte[] sign, object userState) {
            if ((this.remcfgOperationCompleted == null)) {
                this.remcfgOperationCompleted = new System.Threading.SendOrPostCallback(this.OnremcfgOperationCompleted);
            }
            this.InvokeAsync("remcfg", new object[] {
                        ktsn,
                        sign}, this.remcfgOperationCompleted, userState);
        }
        
        private void OnremcfgOperationCompleted(object arg) {
            if ((this.remcfgCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.remcfgCompleted(this, new remcfgCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/checkcfg72", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long checkcfg72(string ktsn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("checkcfg72", new object[] {
                        ktsn,
                        sign});
            return ((long)(results[0]));
        }
        
        public void checkcfg72Async(string ktsn, byte[] sign) {
            this.checkcfg72Async(ktsn, sign, null);
        }
        
        public void checkcfg72Async(string ktsn, byte[] sign, object userState) {
            if ((this.checkcfg72OperationCompleted == null)) {
                this.checkcfg72OperationCompleted = new System.Threading.SendOrPostCallback(this.Oncheckcfg72OperationCompleted);
            }
            this.InvokeAsync("checkcfg72", new object[] {
                        ktsn,
                        sign}, this.checkcfg72OperationCompleted, userState);
        }
        
        private void Oncheckcfg72OperationCompleted(object arg) {
            if ((this.checkcfg72Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkcfg72Completed(this, new checkcfg72CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getcfg72", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getcfg72(string ktsn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("getcfg72", new object[] {
                        ktsn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign});
            return ((byte[])(results[0]));
        }
        
        public void getcfg72Async(string ktsn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign) {
            this.getcfg72Async(ktsn, lunghezzasegmento, offsetSegmento, lunghezzaFile, sign, null);
        }
        
        public void getcfg72Async(string ktsn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign, object userState) {
            if ((this.getcfg72OperationCompleted == null)) {
                this.getcfg72OperationCompleted = new System.Threading.SendOrPostCallback(this.Ongetcfg72OperationCompleted);
            }
            this.InvokeAsync("getcfg72", new object[] {
                        ktsn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign}, this.getcfg72OperationCompleted, userState);
        }
        
        private void Ongetcfg72OperationCompleted(object arg) {
            if ((this.getcfg72Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getcfg72Completed(this, new getcfg72CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/remcfg72", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int remcfg72(string ktsn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("remcfg72", new object[] {
                        ktsn,
                        sign});
            return ((int)(results[0]));
        }
        
        public void remcfg72Async(string ktsn, byte[] sign) {
            this.remcfg72Async(ktsn, sign, null);
        }
        
        public void remcfg72Async(string ktsn, byte[] sign, object userState) {
            if ((this.remcfg72OperationCompleted == null)) {
                this.remcfg72OperationCompleted = new System.Threading.SendOrPostCallback(this.Onremcfg72OperationCompleted);
            }
            this.InvokeAsync("remcfg72", new object[] {
                        ktsn,
                        sign}, this.remcfg72OperationCompleted, userState);
        }
        
        private void Onremcfg72OperationCompleted(object arg) {
            if ((this.remcfg72Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.remcfg72Completed(this, new remcfg72CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/seed_key", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int seed_key(string ktsn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data_in, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] data_out) {
            object[] results = this.Invoke("seed_key", new object[] {
                        ktsn,
                        sign,
                        data_in,
                        data_out});
            data_out = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        public void seed_keyAsync(string ktsn, byte[] sign, byte[] data_in, byte[] data_out) {
            this.seed_keyAsync(ktsn, sign, data_in, data_out, null);
        }
        
        public void seed_keyAsync(string ktsn, byte[] sign, byte[] data_in, byte[] data_out, object userState) {
            if ((this.seed_keyOperationCompleted == null)) {
                this.seed_keyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onseed_keyOperationCompleted);
            }
            this.InvokeAsync("seed_key", new object[] {
                        ktsn,
                        sign,
                        data_in,
                        data_out}, this.seed_keyOperationCompleted, userState);
        }
        
        private void Onseed_keyOperationCompleted(object arg) {
            if ((this.seed_keyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.seed_keyCompleted(this, new seed_keyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/usr_registered", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int usr_registered(string id_sn) {
            object[] results = this.Invoke("usr_registered", new object[] {
                        id_sn});
            return ((int)(results[0]));
        }
        
        public void usr_registeredAsync(string id_sn) {
            this.usr_registeredAsync(id_sn, null);
        }
        
        public void usr_registeredAsync(string id_sn, object userState) {
            if ((this.usr_registeredOperationCompleted == null)) {
                this.usr_registeredOperationCompleted = new System.Threading.SendOrPostCallback(this.Onusr_registeredOperationCompleted);
            }
            this.InvokeAsync("usr_registered", new object[] {
                        id_sn}, this.usr_registeredOperationCompleted, userState);
        }
        
        private void Onusr_registeredOperationCompleted(object arg) {
            if ((this.usr_registeredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.usr_registeredCompleted(this, new usr_registeredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/check_email", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int check_email(string email) {
            object[] results = this.Invoke("check_email", new object[] {
                        email});
            return ((int)(results[0]));
        }
        
        public void check_emailAsync(string email) {
            this.check_emailAsync(email, null);
        }
        
        public void check_emailAsync(string email, object userState) {
            if ((this.check_emailOperationCompleted == null)) {
                this.check_emailOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncheck_emailOperationCompleted);
            }
            this.InvokeAsync("check_email", new object[] {
                        email}, this.check_emailOperationCompleted, userState);
        }
        
        private void Oncheck_emailOperationCompleted(object arg) {
            if ((this.check_emailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.check_emailCompleted(this, new check_emailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/reguser", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int reguser(string id_sn, string nome, string email, string telefono, string cellulare, string fax, string indirizzo_primario, string indirizzo_secondario, string cap, string city, string provincia, string nazione, string lingua, int mailing_list, string i_firstName, string i_lastName, string i_emailAddress2, string i_websiteURL, string i_codiceFiscale, string i_VATIN, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_logoImage) {
            object[] results = this.Invoke("reguser", new object[] {
                        id_sn,
                        nome,
                        email,
                        telefono,
                        cellulare,
                        fax,
                        indirizzo_primario,
                        indirizzo_secondario,
                        cap,
                        city,
                        provincia,
                        nazione,
                        lingua,
                        mailing_list,
                        i_firstName,
                        i_lastName,
                        i_emailAddress2,
                        i_websiteURL,
                        i_codiceFiscale,
                        i_VATIN,
                        i_logoImage});
            return ((int)(results[0]));
        }
        
        public void reguserAsync(string id_sn, string nome, string email, string telefono, string cellulare, string fax, string indirizzo_primario, string indirizzo_secondario, string cap, string city, string provincia, string nazione, string lingua, int mailing_list, string i_firstName, string i_lastName, string i_emailAddress2, string i_websiteURL, string i_codiceFiscale, string i_VATIN, byte[] i_logoImage) {
            this.reguserAsync(id_sn, nome, email, telefono, cellulare, fax, indirizzo_primario, indirizzo_secondario, cap, city, provincia, nazione, lingua, mailing_list, i_firstName, i_lastName, i_emailAddress2, i_websiteURL, i_codiceFiscale, i_VATIN, i_logoImage, null);
        }
        
        public void reguserAsync(string id_sn, string nome, string email, string telefono, string cellulare, string fax, string indirizzo_primario, string indirizzo_secondario, string cap, string city, string provincia, string nazione, string lingua, int mailing_list, string i_firstName, string i_lastName, string i_emailAddress2, string i_websiteURL, string i_codiceFiscale, string i_VATIN, byte[] i_logoImage, object userState) {
            if ((this.reguserOperationCompleted == null)) {
                this.reguserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreguserOperationCompleted);
            }
            this.InvokeAsync("reguser", new object[] {
                        id_sn,
                        nome,
                        email,
                        telefono,
                        cellulare,
                        fax,
                        indirizzo_primario,
                        indirizzo_secondario,
                        cap,
                        city,
                        provincia,
                        nazione,
                        lingua,
                        mailing_list,
                        i_firstName,
                        i_lastName,
                        i_emailAddress2,
                        i_websiteURL,
                        i_codiceFiscale,
                        i_VATIN,
                        i_logoImage}, this.reguserOperationCompleted, userState);
        }
        
        private void OnreguserOperationCompleted(object arg) {
            if ((this.reguserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.reguserCompleted(this, new reguserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/register_user", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int register_user(
                    string id_sn, 
                    [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_signature, 
                    string nome, 
                    string email, 
                    string telefono, 
                    string cellulare, 
                    string fax, 
                    string indirizzo_primario, 
                    string indirizzo_secondario, 
                    string cap, 
                    string city, 
                    string provincia, 
                    string nazione, 
                    string lingua, 
                    int mailing_list, 
                    string i_firstName, 
                    string i_lastName, 
                    string i_emailAddress2, 
                    string i_websiteURL, 
                    string i_codiceFiscale, 
                    string i_VATIN, 
                    [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_logoImage) {
            object[] results = this.Invoke("register_user", new object[] {
                        id_sn,
                        i_signature,
                        nome,
                        email,
                        telefono,
                        cellulare,
                        fax,
                        indirizzo_primario,
                        indirizzo_secondario,
                        cap,
                        city,
                        provincia,
                        nazione,
                        lingua,
                        mailing_list,
                        i_firstName,
                        i_lastName,
                        i_emailAddress2,
                        i_websiteURL,
                        i_codiceFiscale,
                        i_VATIN,
                        i_logoImage});
            return ((int)(results[0]));
        }
        
        public void register_userAsync(string id_sn, byte[] i_signature, string nome, string email, string telefono, string cellulare, string fax, string indirizzo_primario, string indirizzo_secondario, string cap, string city, string provincia, string nazione, string lingua, int mailing_list, string i_firstName, string i_lastName, string i_emailAddress2, string i_websiteURL, string i_codiceFiscale, string i_VATIN, byte[] i_logoImage) {
            this.register_userAsync(id_sn, i_signature, nome, email, telefono, cellulare, fax, indirizzo_primario, indirizzo_secondario, cap, city, provincia, nazione, lingua, mailing_list, i_firstName, i_lastName, i_emailAddress2, i_websiteURL, i_codiceFiscale, i_VATIN, i_logoImage, null);
        }
        
        public void register_userAsync(string id_sn, byte[] i_signature, string nome, string email, string telefono, string cellulare, string fax, string indirizzo_primario, string indirizzo_secondario, string cap, string city, string provincia, string nazione, string lingua, int mailing_list, string i_firstName, string i_lastName, string i_emailAddress2, string i_websiteURL, string i_codiceFiscale, string i_VATIN, byte[] i_logoImage, object userState) {
            if ((this.register_userOperationCompleted == null)) {
                this.register_userOperationCompleted = new System.Threading.SendOrPostCallback(this.Onregister_userOperationCompleted);
            }
            this.InvokeAsync("register_user", new object[] {
                        id_sn,
                        i_signature,
                        nome,
                        email,
                        telefono,
                        cellulare,
                        fax,
                        indirizzo_primario,
                        indirizzo_secondario,
                        cap,
                        city,
                        provincia,
                        nazione,
                        lingua,
                        mailing_list,
                        i_firstName,
                        i_lastName,
                        i_emailAddress2,
                        i_websiteURL,
                        i_codiceFiscale,
                        i_VATIN,
                        i_logoImage}, this.register_userOperationCompleted, userState);
        }
        
        private void Onregister_userOperationCompleted(object arg) {
            if ((this.register_userCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.register_userCompleted(this, new register_userCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/get_registered_user_logo_image", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_registered_user_logo_image(string i_username, string i_deviceSerialNumber, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_signature, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] o_logoImage) {
            object[] results = this.Invoke("get_registered_user_logo_image", new object[] {
                        i_username,
                        i_deviceSerialNumber,
                        i_signature});
            o_logoImage = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_registered_user_logo_imageAsync(string i_username, string i_deviceSerialNumber, byte[] i_signature) {
            this.get_registered_user_logo_imageAsync(i_username, i_deviceSerialNumber, i_signature, null);
        }
        
        public void get_registered_user_logo_imageAsync(string i_username, string i_deviceSerialNumber, byte[] i_signature, object userState) {
            if ((this.get_registered_user_logo_imageOperationCompleted == null)) {
                this.get_registered_user_logo_imageOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_registered_user_logo_imageOperationCompleted);
            }
            this.InvokeAsync("get_registered_user_logo_image", new object[] {
                        i_username,
                        i_deviceSerialNumber,
                        i_signature}, this.get_registered_user_logo_imageOperationCompleted, userState);
        }
        
        private void Onget_registered_user_logo_imageOperationCompleted(object arg) {
            if ((this.get_registered_user_logo_imageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_registered_user_logo_imageCompleted(this, new get_registered_user_logo_imageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/get_registered_user_data", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_registered_user_data(string i_username, string i_deviceSerialNumber, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_signature, out UserData o_userData) {
            object[] results = this.Invoke("get_registered_user_data", new object[] {
                        i_username,
                        i_deviceSerialNumber,
                        i_signature});
            o_userData = ((UserData)(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_registered_user_dataAsync(string i_username, string i_deviceSerialNumber, byte[] i_signature) {
            this.get_registered_user_dataAsync(i_username, i_deviceSerialNumber, i_signature, null);
        }
        
        public void get_registered_user_dataAsync(string i_username, string i_deviceSerialNumber, byte[] i_signature, object userState) {
            if ((this.get_registered_user_dataOperationCompleted == null)) {
                this.get_registered_user_dataOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_registered_user_dataOperationCompleted);
            }
            this.InvokeAsync("get_registered_user_data", new object[] {
                        i_username,
                        i_deviceSerialNumber,
                        i_signature}, this.get_registered_user_dataOperationCompleted, userState);
        }
        
        private void Onget_registered_user_dataOperationCompleted(object arg) {
            if ((this.get_registered_user_dataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_registered_user_dataCompleted(this, new get_registered_user_dataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/get_registered_user_id_by_device_sn", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_registered_user_id_by_device_sn(string i_deviceSerialNumber, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_signature, out string o_userID) {
            object[] results = this.Invoke("get_registered_user_id_by_device_sn", new object[] {
                        i_deviceSerialNumber,
                        i_signature});
            o_userID = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_registered_user_id_by_device_snAsync(string i_deviceSerialNumber, byte[] i_signature) {
            this.get_registered_user_id_by_device_snAsync(i_deviceSerialNumber, i_signature, null);
        }
        
        public void get_registered_user_id_by_device_snAsync(string i_deviceSerialNumber, byte[] i_signature, object userState) {
            if ((this.get_registered_user_id_by_device_snOperationCompleted == null)) {
                this.get_registered_user_id_by_device_snOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_registered_user_id_by_device_snOperationCompleted);
            }
            this.InvokeAsync("get_registered_user_id_by_device_sn", new object[] {
                        i_deviceSerialNumber,
                        i_signature}, this.get_registered_user_id_by_device_snOperationCompleted, userState);
        }
        
        private void Onget_registered_user_id_by_device_snOperationCompleted(object arg) {
            if ((this.get_registered_user_id_by_device_snCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_registered_user_id_by_device_snCompleted(this, new get_registered_user_id_by_device_snCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sendverinfo", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendverinfo(string id_sn, string versioninfo, string otp) {
            object[] results = this.Invoke("sendverinfo", new object[] {
                        id_sn,
                        versioninfo,
                        otp});
            return ((int)(results[0]));
        }
        
        public void sendverinfoAsync(string id_sn, string versioninfo, string otp) {
            this.sendverinfoAsync(id_sn, versioninfo, otp, null);
        }
        
        public void sendverinfoAsync(string id_sn, string versioninfo, string otp, object userState) {
            if ((this.sendverinfoOperationCompleted == null)) {
                this.sendverinfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendverinfoOperationCompleted);
            }
            this.InvokeAsync("sendverinfo", new object[] {
                        id_sn,
                        versioninfo,
                        otp}, this.sendverinfoOperationCompleted, userState);
        }
        
        private void OnsendverinfoOperationCompleted(object arg) {
            if ((this.sendverinfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendverinfoCompleted(this, new sendverinfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sfbk", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void sfbk(string id_sn, string ccd) {
            this.Invoke("sfbk", new object[] {
                        id_sn,
                        ccd});
        }
        
        public void sfbkAsync(string id_sn, string ccd) {
            this.sfbkAsync(id_sn, ccd, null);
        }
        
        public void sfbkAsync(string id_sn, string ccd, object userState) {
            if ((this.sfbkOperationCompleted == null)) {
                this.sfbkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsfbkOperationCompleted);
            }
            this.InvokeAsync("sfbk", new object[] {
                        id_sn,
                        ccd}, this.sfbkOperationCompleted, userState);
        }
        
        private void OnsfbkOperationCompleted(object arg) {
            if ((this.sfbkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sfbkCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sendsetuplog", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendsetuplog(string id_sn, string log_code, string log_text) {
            object[] results = this.Invoke("sendsetuplog", new object[] {
                        id_sn,
                        log_code,
                        log_text});
            return ((int)(results[0]));
        }
        
        public void sendsetuplogAsync(string id_sn, string log_code, string log_text) {
            this.sendsetuplogAsync(id_sn, log_code, log_text, null);
        }
        
        public void sendsetuplogAsync(string id_sn, string log_code, string log_text, object userState) {
            if ((this.sendsetuplogOperationCompleted == null)) {
                this.sendsetuplogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendsetuplogOperationCompleted);
            }
            this.InvokeAsync("sendsetuplog", new object[] {
                        id_sn,
                        log_code,
                        log_text}, this.sendsetuplogOperationCompleted, userState);
        }
        
        private void OnsendsetuplogOperationCompleted(object arg) {
            if ((this.sendsetuplogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendsetuplogCompleted(this, new sendsetuplogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/get_subscription_info", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int get_subscription_info(string i_deviceSerialNumber, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_signature, string i_preferredKTagDeviceSerialNumber, string i_preferredKESSDeviceSerialNumber, out DeviceSubscriptionInfo[] o_subscriptionInfo) {
            object[] results = this.Invoke("get_subscription_info", new object[] {
                        i_deviceSerialNumber,
                        i_signature,
                        i_preferredKTagDeviceSerialNumber,
                        i_preferredKESSDeviceSerialNumber});
            o_subscriptionInfo = ((DeviceSubscriptionInfo[])(results[1]));
            return ((int)(results[0]));
        }
        
        public void get_subscription_infoAsync(string i_deviceSerialNumber, byte[] i_signature, string i_preferredKTagDeviceSerialNumber, string i_preferredKESSDeviceSerialNumber) {
            this.get_subscription_infoAsync(i_deviceSerialNumber, i_signature, i_preferredKTagDeviceSerialNumber, i_preferredKESSDeviceSerialNumber, null);
        }
        
        public void get_subscription_infoAsync(string i_deviceSerialNumber, byte[] i_signature, string i_preferredKTagDeviceSerialNumber, string i_preferredKESSDeviceSerialNumber, object userState) {
            if ((this.get_subscription_infoOperationCompleted == null)) {
                this.get_subscription_infoOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_subscription_infoOperationCompleted);
            }
            this.InvokeAsync("get_subscription_info", new object[] {
                        i_deviceSerialNumber,
                        i_signature,
                        i_preferredKTagDeviceSerialNumber,
                        i_preferredKESSDeviceSerialNumber}, this.get_subscription_infoOperationCompleted, userState);
        }
        
        private void Onget_subscription_infoOperationCompleted(object arg) {
            if ((this.get_subscription_infoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_subscription_infoCompleted(this, new get_subscription_infoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
}

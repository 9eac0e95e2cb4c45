#pragma warning disable 1591

namespace KSuiteService.KV2Services {
    using System;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="kessv2Soap", Namespace="http://obnovel.to/")]
    public class kessv2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getseedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getserverdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback authOperationCompleted;
        
        private System.Threading.SendOrPostCallback gptOperationCompleted;
        
        private System.Threading.SendOrPostCallback has_kess_abbOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_abbOperationCompleted;
        
        private System.Threading.SendOrPostCallback g36lenOperationCompleted;
        
        private System.Threading.SendOrPostCallback g36fileOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendata1OperationCompleted;
        
        private System.Threading.SendOrPostCallback sendata2OperationCompleted;
        
        private System.Threading.SendOrPostCallback sendata3OperationCompleted;
        
        private System.Threading.SendOrPostCallback g37lenOperationCompleted;
        
        private System.Threading.SendOrPostCallback g37fileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getksuiteinfofilelengthOperationCompleted;
        
        private System.Threading.SendOrPostCallback getksuiteupdinfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getksuitefileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getinfofilelengthOperationCompleted;
        
        private System.Threading.SendOrPostCallback getupdinfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback isgosdownloadenabledOperationCompleted;
        
        private System.Threading.SendOrPostCallback slfOperationCompleted;
        
        private System.Threading.SendOrPostCallback getvagfilelenabbOperationCompleted;
        
        private System.Threading.SendOrPostCallback getvagfileabbOperationCompleted;
        
        private System.Threading.SendOrPostCallback getvagfilelenOperationCompleted;
        
        private System.Threading.SendOrPostCallback getvagfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getVRfileabbOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkcfgOperationCompleted;
        
        private System.Threading.SendOrPostCallback getcfgOperationCompleted;
        
        private System.Threading.SendOrPostCallback remcfgOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkcfg37OperationCompleted;
        
        private System.Threading.SendOrPostCallback getcfg37OperationCompleted;
        
        private System.Threading.SendOrPostCallback remcfg37OperationCompleted;
        
        private System.Threading.SendOrPostCallback usr_registeredOperationCompleted;
        
        private System.Threading.SendOrPostCallback check_emailOperationCompleted;
        
        private System.Threading.SendOrPostCallback reguserOperationCompleted;
        
        private System.Threading.SendOrPostCallback register_userOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_registered_user_logo_imageOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_registered_user_dataOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_registered_user_id_by_device_snOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_subscription_infoOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendverinfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback sfbkOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendsetuplogOperationCompleted;
        
        private System.Threading.SendOrPostCallback seed_keyOperationCompleted;
        
        private System.Threading.SendOrPostCallback authxcoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkcfgxcoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback getcfgxcoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback remcfgxcoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendverinfoxcoreOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public kessv2() {
            this.Url = global::KSuiteService.Properties.Settings.Default.KSuiteService_KV2Services_kessv2;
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
        
        public event has_kess_abbCompletedEventHandler has_kess_abbCompleted;
        
        public event get_abbCompletedEventHandler get_abbCompleted;
        
        public event g36lenCompletedEventHandler g36lenCompleted;
        
        public event g36fileCompletedEventHandler g36fileCompleted;
        
        public event sendata1CompletedEventHandler sendata1Completed;
        
        public event sendata2CompletedEventHandler sendata2Completed;
        
        public event sendata3CompletedEventHandler sendata3Completed;
        
        public event g37lenCompletedEventHandler g37lenCompleted;
        
        public event g37fileCompletedEventHandler g37fileCompleted;
        
        public event getksuiteinfofilelengthCompletedEventHandler getksuiteinfofilelengthCompleted;
        
        public event getksuiteupdinfoCompletedEventHandler getksuiteupdinfoCompleted;
        
        public event getksuitefileCompletedEventHandler getksuitefileCompleted;
        
        public event getinfofilelengthCompletedEventHandler getinfofilelengthCompleted;
        
        public event getupdinfoCompletedEventHandler getupdinfoCompleted;
        
        public event getfileCompletedEventHandler getfileCompleted;
        
        public event isgosdownloadenabledCompletedEventHandler isgosdownloadenabledCompleted;
        
        public event slfCompletedEventHandler slfCompleted;
        
        public event getvagfilelenabbCompletedEventHandler getvagfilelenabbCompleted;
        
        public event getvagfileabbCompletedEventHandler getvagfileabbCompleted;
        
        public event getvagfilelenCompletedEventHandler getvagfilelenCompleted;
        
        public event getvagfileCompletedEventHandler getvagfileCompleted;
        
        public event getVRfileabbCompletedEventHandler getVRfileabbCompleted;
        
        public event checkcfgCompletedEventHandler checkcfgCompleted;
        
        public event getcfgCompletedEventHandler getcfgCompleted;
        
        public event remcfgCompletedEventHandler remcfgCompleted;
        
        public event checkcfg37CompletedEventHandler checkcfg37Completed;
        
        public event getcfg37CompletedEventHandler getcfg37Completed;
        
        public event remcfg37CompletedEventHandler remcfg37Completed;
        
        public event usr_registeredCompletedEventHandler usr_registeredCompleted;
        
        public event check_emailCompletedEventHandler check_emailCompleted;
        
        public event reguserCompletedEventHandler reguserCompleted;
        
        public event register_userCompletedEventHandler register_userCompleted;
        
        public event get_registered_user_logo_imageCompletedEventHandler get_registered_user_logo_imageCompleted;
        
        public event get_registered_user_dataCompletedEventHandler get_registered_user_dataCompleted;
        
        public event get_registered_user_id_by_device_snCompletedEventHandler get_registered_user_id_by_device_snCompleted;
        
        public event get_subscription_infoCompletedEventHandler get_subscription_infoCompleted;
        
        public event sendverinfoCompletedEventHandler sendverinfoCompleted;
        
        public event sfbkCompletedEventHandler sfbkCompleted;
        
        public event sendsetuplogCompletedEventHandler sendsetuplogCompleted;
        
        public event seed_keyCompletedEventHandler seed_keyCompleted;
        
        public event authxcoreCompletedEventHandler authxcoreCompleted;
        
        public event checkcfgxcoreCompletedEventHandler checkcfgxcoreCompleted;
        
        public event getcfgxcoreCompletedEventHandler getcfgxcoreCompleted;
        
        public event remcfgxcoreCompletedEventHandler remcfgxcoreCompleted;
        
        public event sendverinfoxcoreCompletedEventHandler sendverinfoxcoreCompleted;
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/has_kess_abb", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int has_kess_abb(string id_sn, string otp) {
            object[] results = this.Invoke("has_kess_abb", new object[] {
                        id_sn,
                        otp});
            return ((int)(results[0]));
        }
        
        public void has_kess_abbAsync(string id_sn, string otp) {
            this.has_kess_abbAsync(id_sn, otp, null);
        }
        
        public void has_kess_abbAsync(string id_sn, string otp, object userState) {
            if ((this.has_kess_abbOperationCompleted == null)) {
                this.has_kess_abbOperationCompleted = new System.Threading.SendOrPostCallback(this.Onhas_kess_abbOperationCompleted);
            }
            this.InvokeAsync("has_kess_abb", new object[] {
                        id_sn,
                        otp}, this.has_kess_abbOperationCompleted, userState);
        }
        
        private void Onhas_kess_abbOperationCompleted(object arg) {
            if ((this.has_kess_abbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.has_kess_abbCompleted(this, new has_kess_abbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/g36len", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long g36len(string id_sn) {
            object[] results = this.Invoke("g36len", new object[] {
                        id_sn});
            return ((long)(results[0]));
        }
        
        public void g36lenAsync(string id_sn) {
            this.g36lenAsync(id_sn, null);
        }
        
        public void g36lenAsync(string id_sn, object userState) {
            if ((this.g36lenOperationCompleted == null)) {
                this.g36lenOperationCompleted = new System.Threading.SendOrPostCallback(this.Ong36lenOperationCompleted);
            }
            this.InvokeAsync("g36len", new object[] {
                        id_sn}, this.g36lenOperationCompleted, userState);
        }
        
        private void Ong36lenOperationCompleted(object arg) {
            if ((this.g36lenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.g36lenCompleted(this, new g36lenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/g36file", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] g36file(int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string id_sn) {
            object[] results = this.Invoke("g36file", new object[] {
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn});
            md5 = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        public void g36fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn) {
            this.g36fileAsync(lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, id_sn, null);
        }
        
        public void g36fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, object userState) {
            if ((this.g36fileOperationCompleted == null)) {
                this.g36fileOperationCompleted = new System.Threading.SendOrPostCallback(this.Ong36fileOperationCompleted);
            }
            this.InvokeAsync("g36file", new object[] {
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn}, this.g36fileOperationCompleted, userState);
        }
        
        private void Ong36fileOperationCompleted(object arg) {
            if ((this.g36fileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.g36fileCompleted(this, new g36fileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/g37len", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long g37len(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, string mode) {
            object[] results = this.Invoke("g37len", new object[] {
                        id_sn,
                        sign,
                        mode});
            return ((long)(results[0]));
        }
        
        public void g37lenAsync(string id_sn, byte[] sign, string mode) {
            this.g37lenAsync(id_sn, sign, mode, null);
        }
        
        public void g37lenAsync(string id_sn, byte[] sign, string mode, object userState) {
            if ((this.g37lenOperationCompleted == null)) {
                this.g37lenOperationCompleted = new System.Threading.SendOrPostCallback(this.Ong37lenOperationCompleted);
            }
            this.InvokeAsync("g37len", new object[] {
                        id_sn,
                        sign,
                        mode}, this.g37lenOperationCompleted, userState);
        }
        
        private void Ong37lenOperationCompleted(object arg) {
            if ((this.g37lenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.g37lenCompleted(this, new g37lenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/g37file", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] g37file(int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, string mode) {
            object[] results = this.Invoke("g37file", new object[] {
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
        
        public void g37fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, byte[] sign, string mode) {
            this.g37fileAsync(lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, id_sn, sign, mode, null);
        }
        
        public void g37fileAsync(int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string id_sn, byte[] sign, string mode, object userState) {
            if ((this.g37fileOperationCompleted == null)) {
                this.g37fileOperationCompleted = new System.Threading.SendOrPostCallback(this.Ong37fileOperationCompleted);
            }
            this.InvokeAsync("g37file", new object[] {
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        id_sn,
                        sign,
                        mode}, this.g37fileOperationCompleted, userState);
        }
        
        private void Ong37fileOperationCompleted(object arg) {
            if ((this.g37fileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.g37fileCompleted(this, new g37fileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/isgosdownloadenabled", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long isgosdownloadenabled(string id_sn, string cat_prd, string otp) {
            object[] results = this.Invoke("isgosdownloadenabled", new object[] {
                        id_sn,
                        cat_prd,
                        otp});
            return ((long)(results[0]));
        }
        
        public void isgosdownloadenabledAsync(string id_sn, string cat_prd, string otp) {
            this.isgosdownloadenabledAsync(id_sn, cat_prd, otp, null);
        }
        
        public void isgosdownloadenabledAsync(string id_sn, string cat_prd, string otp, object userState) {
            if ((this.isgosdownloadenabledOperationCompleted == null)) {
                this.isgosdownloadenabledOperationCompleted = new System.Threading.SendOrPostCallback(this.OnisgosdownloadenabledOperationCompleted);
            }
            this.InvokeAsync("isgosdownloadenabled", new object[] {
                        id_sn,
                        cat_prd,
                        otp}, this.isgosdownloadenabledOperationCompleted, userState);
        }
        
        private void OnisgosdownloadenabledOperationCompleted(object arg) {
            if ((this.isgosdownloadenabledCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isgosdownloadenabledCompleted(this, new isgosdownloadenabledCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getvagfilelenabb", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long getvagfilelenabb(string id_vag, string id_fam, string id_sn, string cat_prd, string otp) {
            object[] results = this.Invoke("getvagfilelenabb", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        otp});
            return ((long)(results[0]));
        }
        
        public void getvagfilelenabbAsync(string id_vag, string id_fam, string id_sn, string cat_prd, string otp) {
            this.getvagfilelenabbAsync(id_vag, id_fam, id_sn, cat_prd, otp, null);
        }
        
        public void getvagfilelenabbAsync(string id_vag, string id_fam, string id_sn, string cat_prd, string otp, object userState) {
            if ((this.getvagfilelenabbOperationCompleted == null)) {
                this.getvagfilelenabbOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetvagfilelenabbOperationCompleted);
            }
            this.InvokeAsync("getvagfilelenabb", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        otp}, this.getvagfilelenabbOperationCompleted, userState);
        }
        
        private void OngetvagfilelenabbOperationCompleted(object arg) {
            if ((this.getvagfilelenabbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getvagfilelenabbCompleted(this, new getvagfilelenabbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getvagfileabb", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getvagfileabb(string id_vag, string id_fam, string id_sn, string cat_prd, int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string otp) {
            object[] results = this.Invoke("getvagfileabb", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        otp});
            md5 = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        public void getvagfileabbAsync(string id_vag, string id_fam, string id_sn, string cat_prd, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string otp) {
            this.getvagfileabbAsync(id_vag, id_fam, id_sn, cat_prd, lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, otp, null);
        }
        
        public void getvagfileabbAsync(string id_vag, string id_fam, string id_sn, string cat_prd, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string otp, object userState) {
            if ((this.getvagfileabbOperationCompleted == null)) {
                this.getvagfileabbOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetvagfileabbOperationCompleted);
            }
            this.InvokeAsync("getvagfileabb", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        otp}, this.getvagfileabbOperationCompleted, userState);
        }
        
        private void OngetvagfileabbOperationCompleted(object arg) {
            if ((this.getvagfileabbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getvagfileabbCompleted(this, new getvagfileabbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getvagfilelen", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long getvagfilelen(string id_vag, string id_fam, string id_sn, string cat_prd, string otp) {
            object[] results = this.Invoke("getvagfilelen", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        otp});
            return ((long)(results[0]));
        }
        
        public void getvagfilelenAsync(string id_vag, string id_fam, string id_sn, string cat_prd, string otp) {
            this.getvagfilelenAsync(id_vag, id_fam, id_sn, cat_prd, otp, null);
        }
        
        public void getvagfilelenAsync(string id_vag, string id_fam, string id_sn, string cat_prd, string otp, object userState) {
            if ((this.getvagfilelenOperationCompleted == null)) {
                this.getvagfilelenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetvagfilelenOperationCompleted);
            }
            this.InvokeAsync("getvagfilelen", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        otp}, this.getvagfilelenOperationCompleted, userState);
        }
        
        private void OngetvagfilelenOperationCompleted(object arg) {
            if ((this.getvagfilelenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getvagfilelenCompleted(this, new getvagfilelenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getvagfile", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getvagfile(string id_vag, string id_fam, string id_sn, string cat_prd, int lunghezzaSegmento, int offsetSegmento, ref string md5, int lunghezzafile, string otp) {
            object[] results = this.Invoke("getvagfile", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        otp});
            md5 = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        public void getvagfileAsync(string id_vag, string id_fam, string id_sn, string cat_prd, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string otp) {
            this.getvagfileAsync(id_vag, id_fam, id_sn, cat_prd, lunghezzaSegmento, offsetSegmento, md5, lunghezzafile, otp, null);
        }
        
        public void getvagfileAsync(string id_vag, string id_fam, string id_sn, string cat_prd, int lunghezzaSegmento, int offsetSegmento, string md5, int lunghezzafile, string otp, object userState) {
            if ((this.getvagfileOperationCompleted == null)) {
                this.getvagfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetvagfileOperationCompleted);
            }
            this.InvokeAsync("getvagfile", new object[] {
                        id_vag,
                        id_fam,
                        id_sn,
                        cat_prd,
                        lunghezzaSegmento,
                        offsetSegmento,
                        md5,
                        lunghezzafile,
                        otp}, this.getvagfileOperationCompleted, userState);
        }
        
        private void OngetvagfileOperationCompleted(object arg) {
            if ((this.getvagfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getvagfileCompleted(this, new getvagfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getVRfileabb", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int getVRfileabb(string id_sn, string cat_prd, string otp, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] IDbuf, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] VRfile, ref string VRname, ref int family) {
            object[] results = this.Invoke("getVRfileabb", new object[] {
                        id_sn,
                        cat_prd,
                        otp,
                        IDbuf,
                        VRfile,
                        VRname,
                        family});
            VRfile = ((byte[])(results[1]));
            VRname = ((string)(results[2]));
            family = ((int)(results[3]));
            return ((int)(results[0]));
        }
        
        public void getVRfileabbAsync(string id_sn, string cat_prd, string otp, byte[] IDbuf, byte[] VRfile, string VRname, int family) {
            this.getVRfileabbAsync(id_sn, cat_prd, otp, IDbuf, VRfile, VRname, family, null);
        }
        
        public void getVRfileabbAsync(string id_sn, string cat_prd, string otp, byte[] IDbuf, byte[] VRfile, string VRname, int family, object userState) {
            if ((this.getVRfileabbOperationCompleted == null)) {
                this.getVRfileabbOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVRfileabbOperationCompleted);
            }
            this.InvokeAsync("getVRfileabb", new object[] {
                        id_sn,
                        cat_prd,
                        otp,
                        IDbuf,
                        VRfile,
                        VRname,
                        family}, this.getVRfileabbOperationCompleted, userState);
        }
        
        private void OngetVRfileabbOperationCompleted(object arg) {
            if ((this.getVRfileabbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getVRfileabbCompleted(this, new getVRfileabbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/checkcfg", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long checkcfg(string k2sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("checkcfg", new object[] {
                        k2sn,
                        sign});
            return ((long)(results[0]));
        }
        
        public void checkcfgAsync(string k2sn, byte[] sign) {
            this.checkcfgAsync(k2sn, sign, null);
        }
        
        public void checkcfgAsync(string k2sn, byte[] sign, object userState) {
            if ((this.checkcfgOperationCompleted == null)) {
                this.checkcfgOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckcfgOperationCompleted);
            }
            this.InvokeAsync("checkcfg", new object[] {
                        k2sn,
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
        public byte[] getcfg(string k2sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("getcfg", new object[] {
                        k2sn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign});
            return ((byte[])(results[0]));
        }
        
        public void getcfgAsync(string k2sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign) {
            this.getcfgAsync(k2sn, lunghezzasegmento, offsetSegmento, lunghezzaFile, sign, null);
        }
        
        public void getcfgAsync(string k2sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign, object userState) {
            if ((this.getcfgOperationCompleted == null)) {
                this.getcfgOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetcfgOperationCompleted);
            }
            this.InvokeAsync("getcfg", new object[] {
                        k2sn,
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
        public int remcfg(string k2sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("remcfg", new object[] {
                        k2sn,
                        sign});
            return ((int)(results[0]));
        }
        
        public void remcfgAsync(string k2sn, byte[] sign) {
            this.remcfgAsync(k2sn, sign, null);
        }
        
        public void remcfgAsync(string k2sn, byte[] sign, object userState) {
            if ((this.remcfgOperationCompleted == null)) {
                this.remcfgOperationCompleted = new System.Threading.SendOrPostCallback(this.OnremcfgOperationCompleted);
            }
            this.InvokeAsync("remcfg", new object[] {
                        k2sn,
                        sign}, this.remcfgOperationCompleted, userState);
        }
        
        private void OnremcfgOperationCompleted(object arg) {
            if ((this.remcfgCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.remcfgCompleted(this, new remcfgCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/checkcfg37", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long checkcfg37(string k2sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("checkcfg37", new object[] {
                        k2sn,
                        sign});
            return ((long)(results[0]));
        }
        
        public void checkcfg37Async(string k2sn, byte[] sign) {
            this.checkcfg37Async(k2sn, sign, null);
        }
        
        public void checkcfg37Async(string k2sn, byte[] sign, object userState) {
            if ((this.checkcfg37OperationCompleted == null)) {
                this.checkcfg37OperationCompleted = new System.Threading.SendOrPostCallback(this.Oncheckcfg37OperationCompleted);
            }
            this.InvokeAsync("checkcfg37", new object[] {
                        k2sn,
                        sign}, this.checkcfg37OperationCompleted, userState);
        }
        
        private void Oncheckcfg37OperationCompleted(object arg) {
            if ((this.checkcfg37Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkcfg37Completed(this, new checkcfg37CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getcfg37", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getcfg37(string k2sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("getcfg37", new object[] {
                        k2sn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign});
            return ((byte[])(results[0]));
        }
        
        public void getcfg37Async(string k2sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign) {
            this.getcfg37Async(k2sn, lunghezzasegmento, offsetSegmento, lunghezzaFile, sign, null);
        }
        
        public void getcfg37Async(string k2sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign, object userState) {
            if ((this.getcfg37OperationCompleted == null)) {
                this.getcfg37OperationCompleted = new System.Threading.SendOrPostCallback(this.Ongetcfg37OperationCompleted);
            }
            this.InvokeAsync("getcfg37", new object[] {
                        k2sn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign}, this.getcfg37OperationCompleted, userState);
        }
        
        private void Ongetcfg37OperationCompleted(object arg) {
            if ((this.getcfg37Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getcfg37Completed(this, new getcfg37CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/remcfg37", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int remcfg37(string k2sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("remcfg37", new object[] {
                        k2sn,
                        sign});
            return ((int)(results[0]));
        }
        
        public void remcfg37Async(string k2sn, byte[] sign) {
            this.remcfg37Async(k2sn, sign, null);
        }
        
        public void remcfg37Async(string k2sn, byte[] sign, object userState) {
            if ((this.remcfg37OperationCompleted == null)) {
                this.remcfg37OperationCompleted = new System.Threading.SendOrPostCallback(this.Onremcfg37OperationCompleted);
            }
            this.InvokeAsync("remcfg37", new object[] {
                        k2sn,
                        sign}, this.remcfg37OperationCompleted, userState);
        }
        
        private void Onremcfg37OperationCompleted(object arg) {
            if ((this.remcfg37Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.remcfg37Completed(this, new remcfg37CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
        public int register_user(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_signature, string nome, string email, string telefono, string cellulare, string fax, string indirizzo_primario, string indirizzo_secondario, string cap, string city, string provincia, string nazione, string lingua, int mailing_list, string i_firstName, string i_lastName, string i_emailAddress2, string i_websiteURL, string i_codiceFiscale, string i_VATIN, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] i_logoImage) {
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/seed_key", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int seed_key(string kv2sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data_in, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] data_out) {
            object[] results = this.Invoke("seed_key", new object[] {
                        kv2sn,
                        sign,
                        data_in,
                        data_out});
            data_out = ((byte[])(results[1]));
            return ((int)(results[0]));
        }
        
        public void seed_keyAsync(string kv2sn, byte[] sign, byte[] data_in, byte[] data_out) {
            this.seed_keyAsync(kv2sn, sign, data_in, data_out, null);
        }
        
        public void seed_keyAsync(string kv2sn, byte[] sign, byte[] data_in, byte[] data_out, object userState) {
            if ((this.seed_keyOperationCompleted == null)) {
                this.seed_keyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onseed_keyOperationCompleted);
            }
            this.InvokeAsync("seed_key", new object[] {
                        kv2sn,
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/authxcore", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int authxcore(string kv2sn, string xcoresn, string prd_cat, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("authxcore", new object[] {
                        kv2sn,
                        xcoresn,
                        prd_cat,
                        sign});
            return ((int)(results[0]));
        }
        
        public void authxcoreAsync(string kv2sn, string xcoresn, string prd_cat, byte[] sign) {
            this.authxcoreAsync(kv2sn, xcoresn, prd_cat, sign, null);
        }
        
        public void authxcoreAsync(string kv2sn, string xcoresn, string prd_cat, byte[] sign, object userState) {
            if ((this.authxcoreOperationCompleted == null)) {
                this.authxcoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnauthxcoreOperationCompleted);
            }
            this.InvokeAsync("authxcore", new object[] {
                        kv2sn,
                        xcoresn,
                        prd_cat,
                        sign}, this.authxcoreOperationCompleted, userState);
        }
        
        private void OnauthxcoreOperationCompleted(object arg) {
            if ((this.authxcoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.authxcoreCompleted(this, new authxcoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/checkcfgxcore", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long checkcfgxcore(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("checkcfgxcore", new object[] {
                        id_sn,
                        sign});
            return ((long)(results[0]));
        }
        
        public void checkcfgxcoreAsync(string id_sn, byte[] sign) {
            this.checkcfgxcoreAsync(id_sn, sign, null);
        }
        
        public void checkcfgxcoreAsync(string id_sn, byte[] sign, object userState) {
            if ((this.checkcfgxcoreOperationCompleted == null)) {
                this.checkcfgxcoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckcfgxcoreOperationCompleted);
            }
            this.InvokeAsync("checkcfgxcore", new object[] {
                        id_sn,
                        sign}, this.checkcfgxcoreOperationCompleted, userState);
        }
        
        private void OncheckcfgxcoreOperationCompleted(object arg) {
            if ((this.checkcfgxcoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkcfgxcoreCompleted(this, new checkcfgxcoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/getcfgxcore", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] getcfgxcore(string id_sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("getcfgxcore", new object[] {
                        id_sn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign});
            return ((byte[])(results[0]));
        }
        
        public void getcfgxcoreAsync(string id_sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign) {
            this.getcfgxcoreAsync(id_sn, lunghezzasegmento, offsetSegmento, lunghezzaFile, sign, null);
        }
        
        public void getcfgxcoreAsync(string id_sn, string lunghezzasegmento, string offsetSegmento, string lunghezzaFile, byte[] sign, object userState) {
            if ((this.getcfgxcoreOperationCompleted == null)) {
                this.getcfgxcoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetcfgxcoreOperationCompleted);
            }
            this.InvokeAsync("getcfgxcore", new object[] {
                        id_sn,
                        lunghezzasegmento,
                        offsetSegmento,
                        lunghezzaFile,
                        sign}, this.getcfgxcoreOperationCompleted, userState);
        }
        
        private void OngetcfgxcoreOperationCompleted(object arg) {
            if ((this.getcfgxcoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getcfgxcoreCompleted(this, new getcfgxcoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/remcfgxcore", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int remcfgxcore(string id_sn, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("remcfgxcore", new object[] {
                        id_sn,
                        sign});
            return ((int)(results[0]));
        }
        
        public void remcfgxcoreAsync(string id_sn, byte[] sign) {
            this.remcfgxcoreAsync(id_sn, sign, null);
        }
        
        public void remcfgxcoreAsync(string id_sn, byte[] sign, object userState) {
            if ((this.remcfgxcoreOperationCompleted == null)) {
                this.remcfgxcoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnremcfgxcoreOperationCompleted);
            }
            this.InvokeAsync("remcfgxcore", new object[] {
                        id_sn,
                        sign}, this.remcfgxcoreOperationCompleted, userState);
        }
        
        private void OnremcfgxcoreOperationCompleted(object arg) {
            if ((this.remcfgxcoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.remcfgxcoreCompleted(this, new remcfgxcoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obnovel.to/sendverinfoxcore", RequestNamespace="http://obnovel.to/", ResponseNamespace="http://obnovel.to/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendverinfoxcore(string id_sn, string versioninfo, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign) {
            object[] results = this.Invoke("sendverinfoxcore", new object[] {
                        id_sn,
                        versioninfo,
                        sign});
            return ((int)(results[0]));
        }
        
        public void sendverinfoxcoreAsync(string id_sn, string versioninfo, byte[] sign) {
            this.sendverinfoxcoreAsync(id_sn, versioninfo, sign, null);
        }
        
        public void sendverinfoxcoreAsync(string id_sn, string versioninfo, byte[] sign, object userState) {
            if ((this.sendverinfoxcoreOperationCompleted == null)) {
                this.sendverinfoxcoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendverinfoxcoreOperationCompleted);
            }
            this.InvokeAsync("sendverinfoxcore", new object[] {
                        id_sn,
                        versioninfo,
                        sign}, this.sendverinfoxcoreOperationCompleted, userState);
        }
        
        private void OnsendverinfoxcoreOperationCompleted(object arg) {
            if ((this.sendverinfoxcoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendverinfoxcoreCompleted(this, new sendverinfoxcoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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

#pragma warning restore 1591

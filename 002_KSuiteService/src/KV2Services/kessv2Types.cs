#pragma warning disable 1591

namespace KSuiteService.KV2Services {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://obnovel.to/")]
    public partial class UserData {
        
        private string addressField;
        
        private string secondaryAddressField;
        
        private string zIPCodeField;
        
        private string mobilePhoneNumberField;
        
        private string cityField;
        
        private string codiceFiscaleField;
        
        private string emailField;
        
        private string secondaryEmailAddressField;
        
        private string faxField;
        
        private string firstNameField;
        
        private string languageField;
        
        private string lastNameField;
        
        private string nameField;
        
        private string countryField;
        
        private string phoneNumberField;
        
        private string provinceField;
        
        private string vATINField;
        
        private string websiteURLField;
        
        /// <remarks/>
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <remarks/>
        public string SecondaryAddress {
            get {
                return this.secondaryAddressField;
            }
            set {
                this.secondaryAddressField = value;
            }
        }
        
        /// <remarks/>
        public string ZIPCode {
            get {
                return this.zIPCodeField;
            }
            set {
                this.zIPCodeField = value;
            }
        }
        
        /// <remarks/>
        public string MobilePhoneNumber {
            get {
                return this.mobilePhoneNumberField;
            }
            set {
                this.mobilePhoneNumberField = value;
            }
        }
        
        /// <remarks/>
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public string CodiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
            }
        }
        
        /// <remarks/>
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        public string SecondaryEmailAddress {
            get {
                return this.secondaryEmailAddressField;
            }
            set {
                this.secondaryEmailAddressField = value;
            }
        }
        
        /// <remarks/>
        public string Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        /// <remarks/>
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        /// <remarks/>
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <remarks/>
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <remarks/>
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Province {
            get {
                return this.provinceField;
            }
            set {
                this.provinceField = value;
            }
        }
        
        /// <remarks/>
        public string VATIN {
            get {
                return this.vATINField;
            }
            set {
                this.vATINField = value;
            }
        }
        
        /// <remarks/>
        public string WebsiteURL {
            get {
                return this.websiteURLField;
            }
            set {
                this.websiteURLField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://obnovel.to/")]
    public partial class DeviceSubscriptionInfo {
        
        private DeviceType deviceTypeField;
        
        private string serialNumberField;
        
        private string customerIDField;
        
        private string masterSerialNumberField;
        
        private bool isMasterField;
        
        private int creditsAvailableField;
        
        private DeviceSubscriptionPackageInfo[] packagesField;
        
        /// <remarks/>
        public DeviceType DeviceType {
            get {
                return this.deviceTypeField;
            }
            set {
                this.deviceTypeField = value;
            }
        }
        
        /// <remarks/>
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        public string CustomerID {
            get {
                return this.customerIDField;
            }
            set {
                this.customerIDField = value;
            }
        }
        
        /// <remarks/>
        public string MasterSerialNumber {
            get {
                return this.masterSerialNumberField;
            }
            set {
                this.masterSerialNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool IsMaster {
            get {
                return this.isMasterField;
            }
            set {
                this.isMasterField = value;
            }
        }
        
        /// <remarks/>
        public int CreditsAvailable {
            get {
                return this.creditsAvailableField;
            }
            set {
                this.creditsAvailableField = value;
            }
        }
        
        /// <remarks/>
        public DeviceSubscriptionPackageInfo[] Packages {
            get {
                return this.packagesField;
            }
            set {
                this.packagesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://obnovel.to/")]
    public partial class DeviceSubscriptionPackageInfo {
        
        private string nameField;
        
        private System.DateTime endDateField;
        
        private bool isActiveField;
        
        private bool isExpiringField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public bool IsExpiring {
            get {
                return this.isExpiringField;
            }
            set {
                this.isExpiringField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://obnovel.to/")]
    public enum DeviceType {
        
        /// <remarks/>
        ECM,
        
        /// <remarks/>
        KESSV2,
        
        /// <remarks/>
        KTag,
    }
}

#pragma warning restore 1591

namespace CoreService {
    using System.Xml.Serialization;
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alvador.com/BatchService/2006/12")]
    public partial class KLCredential {
        
        private string userNameField;
        
        private string encryptedPasswordField;
        
        private string domainField;
        
        private CredentialType typeField;
        
        private bool isOffice365Field;
        
        private string adfsUrlField;
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string EncryptedPassword {
            get {
                return this.encryptedPasswordField;
            }
            set {
                this.encryptedPasswordField = value;
            }
        }
        
        public string Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        public CredentialType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public bool IsOffice365 {
            get {
                return this.isOffice365Field;
            }
            set {
                this.isOffice365Field = value;
            }
        }
        
        public string AdfsUrl {
            get {
                return this.adfsUrlField;
            }
            set {
                this.adfsUrlField = value;
            }
        }
    }
}

namespace CoreService {
    using System.Xml.Serialization;
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alvador.com/BatchService/2006/12")]
    public partial class RepositoryDefinition {
        
        private int repositoryIDField;
        
        private string siteURLField;
        
        private KLCredential siteCredentialsField;
        
        private string siteTypeField;
        
        public int RepositoryID {
            get {
                return this.repositoryIDField;
            }
            set {
                this.repositoryIDField = value;
            }
        }
        
        public string SiteURL {
            get {
                return this.siteURLField;
            }
            set {
                this.siteURLField = value;
            }
        }
        
        public KLCredential SiteCredentials {
            get {
                return this.siteCredentialsField;
            }
            set {
                this.siteCredentialsField = value;
            }
        }
        
        public string SiteType {
            get {
                return this.siteTypeField;
            }
            set {
                this.siteTypeField = value;
            }
        }
    }
}

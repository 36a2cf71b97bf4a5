namespace CoreService {
    using System.Xml.Serialization;
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alvador.com/BatchService/2006/12")]
    public partial class LockedBatch {
        
        private string batchNameField;
        
        private string cachePathField;
        
        private string machineNameField;
        
        private string userNameField;
        
        private string lockTimeField;
        
        public string BatchName {
            get {
                return this.batchNameField;
            }
            set {
                this.batchNameField = value;
            }
        }
        
        public string CachePath {
            get {
                return this.cachePathField;
            }
            set {
                this.cachePathField = value;
            }
        }
        
        public string MachineName {
            get {
                return this.machineNameField;
            }
            set {
                this.machineNameField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string LockTime {
            get {
                return this.lockTimeField;
            }
            set {
                this.lockTimeField = value;
            }
        }
    }
}

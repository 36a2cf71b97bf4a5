namespace CoreService {
    using System.Xml.Serialization;
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alvador.com/BatchService/2006/12")]
    public partial class ProcessNameMapping {
        
        private string processNameField;
        
        private string documentClassField;
        
        private int activityCountField;
        
        public string ProcessName {
            get {
                return this.processNameField;
            }
            set {
                this.processNameField = value;
            }
        }
        
        public string DocumentClass {
            get {
                return this.documentClassField;
            }
            set {
                this.documentClassField = value;
            }
        }
        
        public int ActivityCount {
            get {
                return this.activityCountField;
            }
            set {
                this.activityCountField = value;
            }
        }
    }
}

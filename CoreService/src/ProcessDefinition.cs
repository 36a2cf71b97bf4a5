namespace CoreService {
    using System.Xml.Serialization;
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alvador.com/BatchService/2006/12")]
    public partial class ProcessDefinition {
        
        private int docTypeIDField;
        
        private string processNameField;
        
        private string docClassNameField;
        
        private string docClassLibraryNameField;
        
        private string docClassContentTypeField;
        
        private string docClassURLField;
        
        private RepositoryDefinition repositoryField;
        
        private int priorityField;
        
        public int DocTypeID {
            get {
                return this.docTypeIDField;
            }
            set {
                this.docTypeIDField = value;
            }
        }
        
        public string ProcessName {
            get {
                return this.processNameField;
            }
            set {
                this.processNameField = value;
            }
        }
        
        public string DocClassName {
            get {
                return this.docClassNameField;
            }
            set {
                this.docClassNameField = value;
            }
        }
        
        public string DocClassLibraryName {
            get {
                return this.docClassLibraryNameField;
            }
            set {
                this.docClassLibraryNameField = value;
            }
        }
        
        public string DocClassContentType {
            get {
                return this.docClassContentTypeField;
            }
            set {
                this.docClassContentTypeField = value;
            }
        }
        
        public string DocClassURL {
            get {
                return this.docClassURLField;
            }
            set {
                this.docClassURLField = value;
            }
        }
        
        public RepositoryDefinition Repository {
            get {
                return this.repositoryField;
            }
            set {
                this.repositoryField = value;
            }
        }
        
        public int Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
    }
}

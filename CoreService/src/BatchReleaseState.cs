using System;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alvador.com/BatchService/2006/12")]
public enum BatchReleaseState {
    
    NotFound,
    
    Received,
    
    InProcess,
    
    Error,
    
    Released,
}

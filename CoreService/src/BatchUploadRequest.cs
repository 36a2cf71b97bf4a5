using System;
using System.Security.Cryptography;
using System.ServiceModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://alvador.com/BatchService/2006/12")]
public enum CredentialType
{
    
    Unknown,
    
    Windows,
    
    Forms,
    
    Claims,
}

namespace CoreService
{
    [MessageContract]
    public class BatchUploadRequest
    {
        [MessageBodyMember(Order = 1)] public Byte[] UploadBytes;
        [MessageHeader(MustUnderstand = true)] public String MD5;
        [MessageHeader(MustUnderstand = true)] public bool CompletesUpload;
        [MessageHeader(MustUnderstand = true)] public String AppendName;

        //useful for serialization
        public BatchUploadRequest()
        {
        }

        //also add convenience constructor
        public BatchUploadRequest(Byte[] uploadBytes, string md5)
        {
            this.UploadBytes = uploadBytes;
            this.MD5 = md5;
        }
    }

    [MessageContract]
    public class BatchUploadResponse
    {
        [MessageHeader(MustUnderstand = true)] public bool Success = true;
        [MessageHeader(MustUnderstand = true)] public String Exception;
        [MessageHeader(MustUnderstand = true)] public String AppendName;


        //useful for serialization
        public BatchUploadResponse()
        {
        }

        public BatchUploadResponse(bool success, String exception)
        {
            this.Success = success;
            this.Exception = exception;
        }
    }

}

using System.Runtime.Serialization;

namespace GenerationAttributes.Objects.SOAP
{
    [DataContract(Name = "WebResultOutputRecord")]
    public class WebResultOutputRecord
    {
        public WebResultOutputRecord(WebResultOutputRecordType type, string message)
        {
            this.Type = type;
            this.Message = message;
        }

        [DataMember]
        public WebResultOutputRecordType Type { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}

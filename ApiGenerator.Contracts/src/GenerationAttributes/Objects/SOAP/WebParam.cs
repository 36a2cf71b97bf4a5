/*
 * Data-contract wrappers for SOAP parameters: WebParam<T> carries a Payload plus the inherited
 * Exclude flag. Both constructors are private, so values are made only by implicit conversion from
 * T, which clears Exclude, or by None(), which sets it.
 */
using System;
using System.Runtime.Serialization;

namespace GenerationAttributes.Objects.SOAP
{
    [Serializable]
    [DataContract(Name = "WebParamBase")]
    public abstract class WebParamBase
    {
        [DataMember]
        public bool Exclude { get; set; }
    }

    [Serializable]
    [DataContract(Name = "WebParam{0}")]
    public class WebParam<T> : WebParamBase
    {


        private T _payload;
        [DataMember]
        public T Payload { get { return _payload; } set { _payload = value; } }


        private WebParam()
        {

        }

        private WebParam(T value)
        {
            this.Payload = value;
        }
        public static implicit operator WebParam<T>(T value)
        {
            WebParam<T> r = new WebParam<T>(value);
            r.Exclude = false;
            return r;
        }

        public static WebParam<T> None()
        {

            WebParam<T> r = new WebParam<T>();
            r.Exclude = true;
            return r;
        }

    }
}

/*
 * Generic return wrapper that adds a typed Payload to the non-generic ApiReturn base, whose output
 * records WebServiceResult reads.
 */
using System;

namespace ApiGenerator.Contracts.Objects
{
    [Serializable]
    public class ApiReturn<T> : ApiReturn
    {
        T _payload;
        public T Payload { get { return _payload; } set { _payload = value; } }

        public ApiReturn()
        {

        }
        public ApiReturn(T payload)
        {
            this.Payload = payload;
        }
    }
}

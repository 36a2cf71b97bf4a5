/*
 * Wraps a value of type T with a HasValue flag, so callers can tell an assigned value from an
 * absent one even when T's default is a legal value. Setting Payload, the one-argument constructor
 * and the implicit conversion from T all mark the wrapper present.
 */
using System;

namespace ApiGenerator.Contracts.Objects
{
    [Serializable]
    public class ApiParameter<T>
    {

        public bool HasValue;
        private T _payload;
        public T Payload
        {
            get
            {
                return _payload;
            }
            set
            {
                _payload = value;
                HasValue = true;
            }
        }

        public ApiParameter()
        {

        }

        public ApiParameter(T payload)
        {

            this.Payload = payload;
            this.HasValue = true;
        }
        public static implicit operator ApiParameter<T>(T value)
        {
            ApiParameter<T> r = new ApiParameter<T>(value);
            r.HasValue = true;
            return r;
        }

        /// <summary>
        /// Returns a wrapper whose Payload is T's default and whose HasValue is false, the same
        /// state the parameterless constructor leaves.
        /// </summary>
        public static ApiParameter<T> None()
        {

            ApiParameter<T> r = new ApiParameter<T>();
            r.HasValue = false;
            return r;
        }

    }
}

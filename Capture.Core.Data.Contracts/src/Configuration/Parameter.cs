/*
 * Adds a typed default value to ParameterBase. The protected constructor sets every field, while
 * the public parameterless one leaves them at their defaults.
 */
using System;

namespace Capture.Core.Data.Contracts.Configuration
{
    [Serializable]
    public abstract class Parameter<T> : ParameterBase
    {
        public T DefaultValue { get; set; }

        protected Parameter(T defaultValue, string name, string displayName, string description, string groupName)
            : base(name, displayName, description, groupName)
        {
            DefaultValue = defaultValue;
        }

        public Parameter() { }
    }
}

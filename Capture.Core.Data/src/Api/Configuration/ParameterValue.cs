using Capture.Core.Data.Contracts.Configuration;
using System;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public abstract class ParameterValue<T> : Parameter<T>
    {
        public ParameterValue()
        {
        }
    }
}

/*
 * Closes the generic ParameterValue over int, giving a concrete serializable type for integer
 * parameter values.
 */
using System;
using System.Runtime.Serialization;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    [KnownType(typeof(IntegerParameterValue))]
    public class IntegerParameterValue : ParameterValue<int>
    {
        public IntegerParameterValue()
        {
        }
    }
}

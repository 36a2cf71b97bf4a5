/*
 * Closes the generic ParameterValue over bool, giving a concrete serializable type for boolean
 * parameter values.
 */
using System;
using System.Runtime.Serialization;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
	[KnownType(typeof(BooleanParameterValue))]
    public class BooleanParameterValue : ParameterValue<bool>
    {
        public BooleanParameterValue()
        {
        }
	}

}

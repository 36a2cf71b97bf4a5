/*
 * Attribute for a method that names one parameter set in ParamSet; one allowed per method.
 */
using System;

namespace ApiGenerator.Contracts.GenerationAttributes.Method
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class DefaultParamSet : Attribute
    {

        public string ParamSet { get; set; }

    }
}

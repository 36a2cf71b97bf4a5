/*
 * Attribute for a parameter that stores the parameter-set names given to its constructor; the
 * parameterless constructor is private, so every use goes through the params constructor.
 */
using System;

namespace ApiGenerator.Contracts.GenerationAttributes.Parameter
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class ParamSet : Attribute
    {
        private string[] _paramSetMembership = null;

        private ParamSet()
        {

        }

        public ParamSet(params string[] parameterSet)
        {

            _paramSetMembership = parameterSet;

        }

    }
}

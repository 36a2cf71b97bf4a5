/*
 * Attribute for a parameter that keeps a list of parameter-set names, built like ParamSet; only
 * its public params constructor can be used, so no-argument use yields an empty list.
 */
using System;

namespace ApiGenerator.Contracts.GenerationAttributes.Parameter
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class ParamSetExclude : Attribute
    {
        private string[] _paramSetMembership = null;

        private ParamSetExclude()
        {

        }

        public ParamSetExclude(params string[] parameterSet)
        {

            _paramSetMembership = parameterSet;

        }

    }
}

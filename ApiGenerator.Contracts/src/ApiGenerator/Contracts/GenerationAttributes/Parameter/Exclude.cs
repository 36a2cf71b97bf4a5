/*
 * Attribute for a parameter that keeps the ApiTarget values passed to its constructor; with the
 * parameterless constructor private, a bare [Exclude] binds to an empty list.
 */
using System;
using System.Linq;

namespace ApiGenerator.Contracts.GenerationAttributes.Parameter
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class Exclude : Attribute
    {
        private ApiTarget[] _from;

        private Exclude()
        {

        }

        public Exclude(params ApiTarget[] from)
        {

            _from = from;
        }

    }
}

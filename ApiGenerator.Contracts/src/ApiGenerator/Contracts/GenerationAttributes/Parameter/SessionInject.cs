/*
 * Marker attribute for a method parameter; holds no state and is not inherited.
 */
using System;

namespace ApiGenerator.Contracts.GenerationAttributes.Parameter
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class SessionInject : Attribute
    {

        public SessionInject()
        {

        }
    }
}

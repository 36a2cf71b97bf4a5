/*
 * Attribute for a method that holds two settable strings, Verb and Noun; one per method, not
 * inherited by overrides.
 */
using ApiGenerator.Contracts.GenerationAttributes.Class;
using System;

namespace ApiGenerator.Contracts.GenerationAttributes.Method
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class ApiMethod : Attribute
    {
        public string Verb { get; set; }
        public string Noun { get; set; }
    }
}

/*
 * Property-only marker attribute that carries no data.
 */
using System;

namespace Capture.Core.Data.Contracts.Management
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ManagementParentObject : Attribute
    {
        public ManagementParentObject() { }
    }
}

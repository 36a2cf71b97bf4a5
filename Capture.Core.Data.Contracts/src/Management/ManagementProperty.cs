/*
 * Marks a property for ManagementObject.Parameters; the parameterless form leaves Type at the
 * enum's default value.
 */
using System;

namespace Capture.Core.Data.Contracts.Management
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ManagementProperty : Attribute
    {
        public ManagementPropertyType Type;

        public ManagementProperty() { }

        public ManagementProperty(ManagementPropertyType type)
        {
            Type = type;
        }
    }
}

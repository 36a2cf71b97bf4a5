/*
 * Marker attribute allowed only on properties; it carries no data.
 */
using System;

namespace Capture.Core.Data.Contracts.Management {
    [AttributeUsage(AttributeTargets.Property)]
    public class ManagementGeneratedProperty : Attribute {
        public ManagementGeneratedProperty() { }
    }
}

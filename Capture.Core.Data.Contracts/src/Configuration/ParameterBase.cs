/*
 * Abstract, serializable base for activity parameters, holding a name, a display name, a
 * description and a group; IActivityDefinition keeps a list of these.
 */
using System;
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Configuration
{
    [Serializable]
    [KnownType(typeof(ParameterBase))]
    public abstract class ParameterBase
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// description and groupName default to null, so subclasses may pass only name and
        /// displayName.
        /// </summary>
        protected ParameterBase(string name, string displayName, string description = null, string groupName = null)
        {
            Name = name;
            DisplayName = displayName;
            Description = description;
            GroupName = groupName;
        }

        public ParameterBase() { }
    }
}

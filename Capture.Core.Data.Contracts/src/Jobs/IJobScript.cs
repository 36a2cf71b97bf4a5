/*
 * Defines a Guid-keyed, versioned job script: name, display name, script text, scope, type,
 * version, checkout user, deleted flag, base and original Guids and a parameter definition string.
 * Most members are tagged ManagementProperty.
 */
using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Jobs
{
    public interface IJobScript : IManagementObject<Guid>
    {
        [ManagementProperty]
        string Name { get; set; }
        [ManagementProperty]
        string DisplayName { get; set; }
        [ManagementProperty]
        string Script { get; set; }
        [ManagementProperty]
        JobScope JobScope { get; set; }
        [ManagementProperty]
        JobType JobType { get; set; }
        [ManagementProperty]
        int Version { get; set; }
        /// <summary>
        /// CheckedOutUserId lacks ManagementProperty, unlike CheckedOutUserToken below.
        /// </summary>
        int CheckedOutUserId { get; set; }
        [ManagementProperty]
        string CheckedOutUserToken { get; set; }
        [ManagementProperty]
        bool Deleted { get; set; }
        [ManagementProperty]
        Guid BaseId { get; set; }
        [ManagementProperty]
        Guid OriginalId { get; set; }
        [ManagementProperty]
        string ParameterDefinition { get; set; }
        /// <summary>
        /// A typed parameter list without ManagementProperty, beside the ParameterDefinition string
        /// that has it.
        /// </summary>
        List<ParameterBase> ParameterList { get; set; }
        [ManagementProperty]
        bool IsChildScript { get; set; }
        /// <summary>
        /// Redeclared get-only; the setter from IManagementObject&lt;Guid&gt; stays reachable
        /// through that interface.
        /// </summary>
        IManagementDB ManagementDb { get; }
    }
}

/*
 * Describes a versioned activity definition under a base id: its role, scope, type, script blocks,
 * parameter list and manual queue columns. Unlike IActivity, none of its members carry
 * ManagementProperty markers.
 */
using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
	public interface IActivityDefinition : IManagementObject<Guid>
	{
	    Guid DefinitionBaseId { get; set; }
	    Guid RoleID { get; set; }
        int Version { get; set; }
        string Name { get; set; }
        ActivityScope ActivityScope { get; set; }
        List<ParameterBase> ParameterList { get; set; }
        string ParameterDefinition { get; set; }
        string ScriptBlock { get; set; }
        ActivityType ActivityType { get; set; }
        bool Active { get; set; }
        List<IManualQueueColumn> ManualQueueColumns { get; set; }
        string Category { get; set; }
        string InitScript { get; set; }
	}
}

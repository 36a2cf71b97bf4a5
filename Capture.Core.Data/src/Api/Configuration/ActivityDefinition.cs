using Capture.Core.Data.Contracts.Configuration;
using System;
using System.Collections.Generic;
using ActivityDefinitionDto = Capture.Core.Data.Configuration.ActivityDefinition;
using ManualQueueColumnDto = Capture.Core.Data.Configuration.ManualQueueColumn;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class ActivityDefinition
    {
        public Guid Id { get; set; }
        public Guid DefinitionBaseId { get; set; }
        public Guid RoleID { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public ActivityScope ActivityScope { get; set; }
        public List<ParameterBase> ParameterList { get; set; }
        public string ParameterDefinition { get; set; }
        public string ScriptBlock { get; set; }
        public ActivityType ActivityType { get; set; }
        public bool Active { get; set; }
        public List<ManualQueueColumn> ManualQueueColumns { get; set; }
        public string Category { get; set; }
        public string InitScript { get; set; }

        public ActivityDefinition() { }

        internal ActivityDefinition(IActivityDefinition activityDefinition)
        {
            Replace(activityDefinition, this);
        }

        internal static void Replace(IActivityDefinition activityDefinition, ActivityDefinition oldActivityDefinition)
        {
            oldActivityDefinition.Id = activityDefinition.ID;
            oldActivityDefinition.DefinitionBaseId = activityDefinition.DefinitionBaseId;
            oldActivityDefinition.RoleID = activityDefinition.RoleID;
            oldActivityDefinition.Version = activityDefinition.Version;
            oldActivityDefinition.Name = activityDefinition.Name;
            oldActivityDefinition.ActivityScope = activityDefinition.ActivityScope;
            oldActivityDefinition.ParameterList = new List<ParameterBase>();
            if (activityDefinition.ParameterList != null)
                oldActivityDefinition.ParameterList.AddRange(activityDefinition.ParameterList);
            oldActivityDefinition.ParameterDefinition = activityDefinition.ParameterDefinition;
            oldActivityDefinition.ScriptBlock = activityDefinition.ScriptBlock;
            oldActivityDefinition.ActivityType = activityDefinition.ActivityType;
            oldActivityDefinition.Active = activityDefinition.Active;
            oldActivityDefinition.ManualQueueColumns = new List<ManualQueueColumn>();
            if (activityDefinition.ManualQueueColumns != null)
                foreach (IManualQueueColumn column in activityDefinition.ManualQueueColumns)
                {
                    oldActivityDefinition.ManualQueueColumns.Add((ManualQueueColumnDto)column);
                }
            oldActivityDefinition.Category = activityDefinition.Category;
            oldActivityDefinition.InitScript = activityDefinition.InitScript;
        }

        public static implicit operator ActivityDefinition(ActivityDefinitionDto activityDefinition)
        {
            return new ActivityDefinition(activityDefinition);
        }
    }
}

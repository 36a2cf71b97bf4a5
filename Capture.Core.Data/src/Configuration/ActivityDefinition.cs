using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(ActivityDefinition))]
    [ManagementClass("ActivityDefinitions", false)]
    public class ActivityDefinition : ManagementObject<Guid>, IActivityDefinition
    {
        [ManagementProperty]
        [DataMember]
        public Guid DefinitionBaseId { get; set; }

        [ManagementProperty]
        [DataMember]
        public Guid RoleID { get; set; }

        [ManagementProperty]
        [DataMember]
        public int Version { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Name { get; set; }

        [ManagementProperty]
        [DataMember]
        public ActivityScope ActivityScope { get; set; }

        [DataMember]
        public List<ParameterBase> ParameterList { get; set; }

        [ManagementProperty]
        [DataMember]
        public string ParameterDefinition { get; set; }

        [ManagementProperty]
        [DataMember]
        public string ScriptBlock { get; set; }

        [ManagementProperty]
        [DataMember]
        public ActivityType ActivityType { get; set; }

        [ManagementProperty]
        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public List<IManualQueueColumn> ManualQueueColumns { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Category { get; set; }

        [ManagementProperty]
        [DataMember]
        public string InitScript { get; set; }

        public ActivityDefinition()
        {
            ParameterList = new List<ParameterBase>();
            ManualQueueColumns = new List<IManualQueueColumn>();
        }

        public ActivityDefinition(IActivityDefinition activityDefinition)
        {
            if (activityDefinition.ManagementDb != null)
            {
                ManagementDb = new ManagementDB(activityDefinition.ManagementDb.ConnectionString);
            }
            ID = activityDefinition.ID;
            DefinitionBaseId = activityDefinition.DefinitionBaseId;
            RoleID = activityDefinition.RoleID;
            Version = activityDefinition.Version;
            Name = activityDefinition.Name;
            ActivityScope = activityDefinition.ActivityScope;
            ParameterList = activityDefinition.ParameterList ?? new List<ParameterBase>();
            ParameterDefinition = activityDefinition.ParameterDefinition;
            ScriptBlock = activityDefinition.ScriptBlock;
            ActivityType = activityDefinition.ActivityType;
            Active = activityDefinition.Active;
            ManualQueueColumns = (activityDefinition.ManualQueueColumns ?? new List<IManualQueueColumn>()).ToList();
            Category = activityDefinition.Category;
            InitScript = activityDefinition.InitScript;
        }
    }
}

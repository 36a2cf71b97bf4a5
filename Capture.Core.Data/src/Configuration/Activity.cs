using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Activity))]
    [ManagementClass("Activities", false)]
    public class Activity : ManagementObject<Guid>, IActivity
    {
        [ManagementProperty]
        [DataMember]
        public Guid ActivityProcessID { get; set; }

        [ManagementProperty]
        [DataMember]
        public string RoutingExpression { get; set; }

        [ManagementProperty]
        [DataMember]
        public Guid? PositiveNextActivity { get; set; }

        [ManagementProperty]
        [DataMember]
        public Guid? NegativeNextActivity { get; set; }

        [ManagementProperty]
        [DataMember]
        public short RetryCount { get; set; }

        [ManagementProperty]
        [DataMember]
        public Guid DefinitionID { get; set; }

        [ManagementProperty]
        [DataMember]
        public string ActivityParameters { get; set; }

        [ManagementProperty]
        [DataMember]
        public string MetaData { get; set; }

        [ManagementProperty]
        [DataMember]
        public bool IncrementBatch { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Name { get; set; }

        public Activity()
        {
        }

        public Activity(IActivity activity)
        {
            if (activity.ManagementDb != null)
            {
                ManagementDb = new ManagementDB(activity.ManagementDb.ConnectionString);
            }
            ID = activity.ID;
            ActivityProcessID = activity.ActivityProcessID;
            RoutingExpression = activity.RoutingExpression;
            PositiveNextActivity = activity.PositiveNextActivity;
            NegativeNextActivity = activity.NegativeNextActivity;
            RetryCount = activity.RetryCount;
            DefinitionID = activity.DefinitionID;
            ActivityParameters = activity.ActivityParameters;
            MetaData = activity.MetaData;
            IncrementBatch = activity.IncrementBatch;
            Name = activity.Name;
        }

        public Activity(ICluster cluster, Api.Configuration.Activity activityApi)
        {
            ManagementDb = new ManagementDB(cluster);
            ID = activityApi.Id;
            ActivityProcessID = activityApi.ActivityProcessID;
            RoutingExpression = activityApi.RoutingExpression;
            PositiveNextActivity = activityApi.PositiveNextActivity;
            NegativeNextActivity = activityApi.NegativeNextActivity;
            RetryCount = activityApi.RetryCount;
            DefinitionID = activityApi.DefinitionID;
            ActivityParameters = activityApi.ActivityParameters;
            MetaData = activityApi.MetaData;
            IncrementBatch = activityApi.IncrementBatch;
            Name = activityApi.Name;
        }

        public Activity(Guid? id, ActivityProcess activityProcess, short retryCount, string routingExpression, Guid? positiveNextActivity, Guid? negativeNextActivity, Guid definitionId, string activityParameters, string name, string metaData, bool incrementBatch)
        {
            ManagementDb = new ManagementDB(activityProcess.ManagementDb.ConnectionString);
            ID = id ?? Guid.NewGuid();
            ActivityProcessID = activityProcess.ID;
            RetryCount = retryCount;
            RoutingExpression = routingExpression;
            PositiveNextActivity = positiveNextActivity;
            NegativeNextActivity = negativeNextActivity;
            DefinitionID = definitionId;
            ActivityParameters = activityParameters;
            Name = name;
            MetaData = metaData;
            IncrementBatch = incrementBatch;
        }
    }
}

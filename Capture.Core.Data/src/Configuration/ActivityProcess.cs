using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(ActivityProcess))]
    [ManagementClass("ActivityProcesses", false)]
    public class ActivityProcess : ManagementObject<Guid>, IActivityProcess
    {
        [ManagementProperty]
        [DataMember]
        public string Name { get; set; }

        [ManagementProperty]
        [DataMember]
        public int Version { get; set; }

        [ManagementProperty]
        [DataMember]
        public Guid BaseId { get; set; }

        /// <summary>
        /// -1 marks a draft made by a check out, which stays pending until it is checked in.
        /// </summary>
        [ManagementProperty]
        [DataMember]
        public int? CheckOutUserId { get; set; }

        [ManagementProperty]
        [DataMember]
        public string CheckOutUserToken { get; set; }

        [ManagementProperty]
        [DataMember]
        public WorkItemType ItemType { get; set; }

        [ManagementProperty]
        [DataMember]
        public Guid? FirstActivityID { get; set; }

        private List<IActivity> _activities = new List<IActivity>();

        [DataMember]
        public List<IActivity> Activities
        {
            get { return _activities; }
            set { _activities = value ?? new List<IActivity>(); }
        }

        public IActivity FirstActivity
        {
            get { return FirstActivityID.HasValue ? Activities.SingleOrDefault(a => a.ID == FirstActivityID.Value) : null; }
            set { FirstActivityID = value == null ? (Guid?)null : value.ID; }
        }

        public ActivityProcess()
        {
        }

        public ActivityProcess(IActivityProcess activityProcess)
        {
            if (activityProcess.ManagementDb != null)
            {
                ManagementDb = new ManagementDB(activityProcess.ManagementDb.ConnectionString);
            }
            ID = activityProcess.ID;
            Name = activityProcess.Name;
            Version = activityProcess.Version;
            BaseId = activityProcess.BaseId;
            CheckOutUserId = activityProcess.CheckOutUserId;
            CheckOutUserToken = activityProcess.CheckOutUserToken;
            ItemType = activityProcess.ItemType;
            FirstActivityID = activityProcess.FirstActivityID;
            Activities = activityProcess.Activities.Select(a => (IActivity)new Activity(a)).ToList();
        }

        public ActivityProcess(ICluster cluster, Api.Configuration.ActivityProcess activityProcessApi)
        {
            ManagementDb = new ManagementDB(cluster);
            ID = activityProcessApi.Id;
            Name = activityProcessApi.Name;
            ItemType = activityProcessApi.ItemType;
            FirstActivityID = activityProcessApi.FirstActivityID;
            var known = cluster.ActivityProcesses.SingleOrDefault(p => p.ID == activityProcessApi.Id);
            if (known != null)
            {
                Version = known.Version;
                BaseId = known.BaseId;
                CheckOutUserId = known.CheckOutUserId;
                CheckOutUserToken = known.CheckOutUserToken;
            }
            if (activityProcessApi.Activities != null)
            {
                Activities = activityProcessApi.Activities.Select(a => (IActivity)new Activity(cluster, a)).ToList();
            }
        }

        public ActivityProcess(ICoreDB coreDb, Guid? id, Guid? baseId, int version, string name, WorkItemType itemType)
            : this(coreDb, id, baseId, version, name, itemType, null, null)
        {
        }

        public ActivityProcess(ICoreDB coreDb, Guid? id, Guid? baseId, int version, string name, WorkItemType itemType, Guid? firstActivityId, int? checkOutUserId)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            ID = id ?? Guid.NewGuid();
            BaseId = baseId ?? ID;
            Version = version;
            Name = name;
            ItemType = itemType;
            FirstActivityID = firstActivityId;
            CheckOutUserId = checkOutUserId;
        }

        /// <summary>
        /// Checks the process out to the user's token; it stays with whoever holds it.
        /// </summary>
        public bool CheckOut(ICoreDB coreDb, string userToken)
        {
            if (!coreDb.CheckOutActivityProcess(this, userToken))
            {
                return false;
            }
            CheckOutUserToken = userToken;
            return true;
        }
    }
}

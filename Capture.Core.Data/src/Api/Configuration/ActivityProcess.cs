using Capture.Core.Data.Contracts.Configuration;
using System;
using System.Collections.Generic;
using ActivityProcessDto = Capture.Core.Data.Configuration.ActivityProcess;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class ActivityProcess
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        public Guid BaseId { get; set; }
        public int? CheckOutUserId { get; set; }
        public string CheckOutUserToken { get; set; }
        public WorkItemType ItemType { get; set; }
        public Guid? FirstActivityID { get; set; }
        public List<Activity> Activities { get; set; }

        public ActivityProcess() { }

        internal ActivityProcess(IActivityProcess activityProcess)
        {
            Replace(activityProcess, this);
        }

        internal static void Replace(IActivityProcess activityProcess, ActivityProcess oldActivityProcess)
        {
            oldActivityProcess.Id = activityProcess.ID;
            oldActivityProcess.Name = activityProcess.Name;
            oldActivityProcess.Version = activityProcess.Version;
            oldActivityProcess.BaseId = activityProcess.BaseId;
            oldActivityProcess.CheckOutUserId = activityProcess.CheckOutUserId;
            oldActivityProcess.CheckOutUserToken = activityProcess.CheckOutUserToken;
            oldActivityProcess.ItemType = activityProcess.ItemType;
            oldActivityProcess.FirstActivityID = activityProcess.FirstActivityID;
            oldActivityProcess.Activities = new List<Activity>();
            if (activityProcess.Activities != null)
                foreach (IActivity activity in activityProcess.Activities)
                {
                    oldActivityProcess.Activities.Add(new Activity(activity));
                }
        }

        public static implicit operator ActivityProcess(ActivityProcessDto activityProcess)
        {
            return activityProcess == null ? null : new ActivityProcess(activityProcess);
        }
    }
}

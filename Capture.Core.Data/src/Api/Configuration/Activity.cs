using Capture.Core.Data.Contracts.Configuration;
using System;
using ActivityDto = Capture.Core.Data.Configuration.Activity;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class Activity
    {
        public Guid Id { get; set; }
        public Guid ActivityProcessID { get; set; }
        public string Name { get; set; }
        public string RoutingExpression { get; set; }
        public Guid? PositiveNextActivity { get; set; }
        public Guid? NegativeNextActivity { get; set; }
        public short RetryCount { get; set; }
        public Guid DefinitionID { get; set; }
        public string ActivityParameters { get; set; }
        public string MetaData { get; set; }
        public bool IncrementBatch { get; set; }

        public Activity() { }

        internal Activity(IActivity activity)
        {
            Replace(activity, this);
        }

        internal static void Replace(IActivity activity, Activity oldActivity)
        {
            oldActivity.Id = activity.ID;
            oldActivity.ActivityProcessID = activity.ActivityProcessID;
            oldActivity.Name = activity.Name;
            oldActivity.RoutingExpression = activity.RoutingExpression;
            oldActivity.PositiveNextActivity = activity.PositiveNextActivity;
            oldActivity.NegativeNextActivity = activity.NegativeNextActivity;
            oldActivity.RetryCount = activity.RetryCount;
            oldActivity.DefinitionID = activity.DefinitionID;
            oldActivity.ActivityParameters = activity.ActivityParameters;
            oldActivity.MetaData = activity.MetaData;
            oldActivity.IncrementBatch = activity.IncrementBatch;
        }

        public static implicit operator Activity(ActivityDto activity)
        {
            return new Activity(activity);
        }
    }
}

/*
 * Exposes add, read, update and remove calls for workflow steps (activities) by forwarding each
 * call to ActivityLogic along with the shared Cluster member. Each ByObject and ById pair reaches
 * the same logic method. One variant fills the object slot and the other fills the identifier
 * slot, with the unused slot set to null. Add, Get and Set calls hand back only the Payload of the
 * logic result, while remove calls turn the result into a success flag.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ServiceModel;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Configuration;
using Activity = Capture.Core.Data.Api.Configuration.Activity;

namespace CoreService
{
    public partial class CoreService
    {
        /// <summary>
        /// ActivityLogic.Add receives null for the workflow object, so the step is attached through
        /// workflowId alone, and specifiedGuid is passed on unchanged.
        /// </summary>
        public DataOperationResult<Activity> AddActivityById(Guid? workflowId, Guid? specifiedGuid, Guid? PositiveNextActivity, Guid? NegativeNextActivity, short retryCount, Guid definitionID, string ActivityParameters, string routingExpression, Guid? breakoutWorkflowId, string metaData)
        {
            return new DataOperationResult<Capture.Core.Data.Api.Configuration.Activity>(Capture.Core.Data.Configuration.ActivityLogic.Add(Cluster, null, workflowId, specifiedGuid, PositiveNextActivity, NegativeNextActivity, retryCount, definitionID, ActivityParameters, routingExpression, metaData).Payload);

        }

        public DataOperationResult<Activity[]> GetActivityByObject(Capture.Core.Data.Api.Configuration.ActivityProcess workflow, string name, Guid? id)
        {
            // The workflow object goes in and the workflowId slot stays null, while name and id
            // are forwarded as given; the result is an array, so several steps can come back.
            return new DataOperationResult<Capture.Core.Data.Api.Configuration.Activity[]>(Capture.Core.Data.Configuration.ActivityLogic.Get(Cluster, workflow, null, name, id).Payload);
        }

        public DataOperationResult<Activity[]> GetActivityById(Guid? workflowId, string name, Guid? id)
        {
            return new DataOperationResult<Capture.Core.Data.Api.Configuration.Activity[]>(Capture.Core.Data.Configuration.ActivityLogic.Get(Cluster, null, workflowId, name, id).Payload);
        }

        public DataOperationResult<Activity> SetActivityByObject(Activity Activity)
        {
            // Every field argument is null here, so the values to store come from the passed
            // Activity itself.
            return new DataOperationResult<Capture.Core.Data.Api.Configuration.Activity>(Capture.Core.Data.Configuration.ActivityLogic.Set(Cluster, Activity, null, null, null, null, null, null, null, null).Payload);
            
        }
        public DataOperationResult<Activity> SetActivityById(Guid? ActivityId, Guid? PositiveNextActivity, Guid? NegativeNextActivity, Guid? definitionID, short? retryCount, string metaData, string ActivityParameters, string routingExpression)
        {
            // The object slot is null, so the step is named by ActivityId, and the nullable field
            // values reach ActivityLogic.Set in the same order they arrive.
            return new DataOperationResult<Capture.Core.Data.Api.Configuration.Activity>(Capture.Core.Data.Configuration.ActivityLogic.Set(Cluster, null, ActivityId, PositiveNextActivity, NegativeNextActivity, definitionID, retryCount, metaData, ActivityParameters, routingExpression).Payload);
        }
        public DataOperationResult<bool> RemoveActivityByObject(Activity Activity)
        {
            // HasError is negated, so true means the removal reported no error and false means it
            // reported one.
            return new DataOperationResult<bool>(!Capture.Core.Data.Configuration.ActivityLogic.Remove(Cluster,Activity, null).HasError());
        }
        public DataOperationResult<bool> RemoveActivityById(Guid? ActivityId)
        {
            return new DataOperationResult<bool>(!Capture.Core.Data.Configuration.ActivityLogic.Remove(Cluster, null, ActivityId).HasError());
        }
    }
}

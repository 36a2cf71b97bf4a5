/*
 * Exposes the ICoreService operations as thin pass-throughs: each method hands its arguments, with
 * the partial class's Cluster property, to a static logic class (ActivityDefinitionLogic,
 * WorkerLogic, ActivityProcessLogic or ActivityLogic) and wraps what comes back in a result
 * object. Most paired ByObject/ById methods call the same logic method and differ only in how the
 * target is named: a passed object, or a named workflowId or workerId argument. Nothing here keeps
 * state between calls or enforces a call order. Remove calls are the exception to returning the
 * payload: step definitions and workers get an OperationResult with the removal's errors, while
 * workflows get !HasError() as a bool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using CoreService;
using CoreServiceTypes.Common;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.Configuration;
using Activity = Capture.Core.Data.Api.Configuration.Activity;
using ActivityDefinition = Capture.Core.Data.Api.Configuration.ActivityDefinition;
using ActivityProcess = Capture.Core.Data.Api.Configuration.ActivityProcess;
using Role = Capture.Core.Data.Api.Configuration.Role;
using Worker = Capture.Core.Data.Api.Configuration.Worker;


namespace CoreService
{
    public partial class CoreService : ICoreService
    {
        #region ActivityDefinition Methods

        /// <summary>
        /// Adds a step definition whose parameter definitions arrive as one string,
        /// parameterDefinition, passed in the thirteenth position with null in the final list slot.
        /// AddStepDefinitionParameter below makes the same ActivityDefinitionLogic.Add call the
        /// other way round: null for the string and the parameter list by name. So a change to
        /// Add's parameter order must keep these two calls matched. Only result.Payload is copied
        /// into the returned DataOperationResult, and nothing here catches an exception from Add,
        /// so one passes straight out to the caller.
        /// </summary>
        public DataOperationResult<ActivityDefinition> AddStepDefinitionSerializedParameter(
          System.Guid? definitionBaseId, int version, string name, 
          ActivityScope stepScope, ActivityType stepType, System.Guid? specifiedId, bool active, System.Guid roleId, 
          string scriptBlock, string category, string initScript, string parameterDefinition)
        {
            // call the data logic
            var result = ActivityDefinitionLogic.Add(Cluster, definitionBaseId, version, name,
               stepScope, stepType, specifiedId, active, roleId, scriptBlock, category, initScript, parameterDefinition, null);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityDefinition>(result.Payload);
        }

        /// <summary>
        /// Add a step definition
        /// </summary>
        /// <param name="definitionBaseId">Definition base Guid</param>
        /// <param name="version">The version for this definition</param>
        /// <param name="name">Name of the step definition</param>
        /// <param name="stepScope">Scope of this step (local vs. remote)</param>
        /// <param name="stepType">Step type (maintenance vs. workflow)</param>
        /// <param name="specifiedId">Guid for this definition instance</param>
        /// <param name="active">Step is in development or production mode</param>
        /// <param name="roleId">Id of the role associated with this step</param>
        /// <param name="scriptBlock">Path to the script for this step</param>
        /// <param name="category">Any Category the service might need</param>
        /// <param name="initScript">Path to the initialization script for this step</param>
        /// <returns>DataOperationResult containing the added ActivityDefinition</returns>
        public DataOperationResult<ActivityDefinition> AddStepDefinitionParameter(
            Guid? definitionBaseId, int version, string name,
            ActivityScope stepScope, ActivityType stepType, Guid? specifiedId,
            bool active, Guid roleId, string scriptBlock, string category, string initScript, List<ParameterBase> parametersList)
        {
            // call the data logic
            var result = ActivityDefinitionLogic.Add(Cluster, definitionBaseId, version, name,
            stepScope, stepType, specifiedId, active, roleId, scriptBlock, category, initScript, null, 
            parametersList: parametersList);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityDefinition>(result.Payload);
        }
        /// <summary>
        /// Get an existing step definition
        /// </summary>
        /// <param name="id">Id of the ActivityDefinition we're looking for</param>
        /// <param name="name">Name of the ActivityDefinition we're looking for</param>
        /// <param name="Activity">An example of the Activity that is linked to this definition</param>
        /// <returns>DataOperationResult containing the array of ActivityDefinitions requested</returns>
        public DataOperationResult<ActivityDefinition[]> GetStepDefinition(Guid? id, String name, Activity Activity)
        {
            // call the data logic 
            var result = ActivityDefinitionLogic.Get(Cluster, id, name, Activity);
            
            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityDefinition[]>(result.Payload);
        }

        /// <summary>
        /// Modify an existing step definition
        /// </summary>
        /// <param name="stepDefinition">The ActivityDefinition to set on the server</param>
        /// <returns>DataOperationResult containing the updated ActivityDefinition</returns>
        public DataOperationResult<ActivityDefinition> SetStepDefinition(ActivityDefinition stepDefinition)
        {
            // call the data logic
            var result = ActivityDefinitionLogic.Set(Cluster, stepDefinition);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityDefinition>(result.Payload);
        }

        /// <summary>
        /// Remove an existing step definition from persistence (give it a 0 id)
        /// </summary>
        /// <param name="stepDefinition">The ActivityDefinition containing the 
        /// Id of the item we want to remove</param>
        /// <returns>OperationResult containing an error in any exception
        /// occurs even though we don't return any data.</returns>
        public OperationResult RemoveStepDefinition(ActivityDefinition stepDefinition)
        {
            // call the data logic
            var result = ActivityDefinitionLogic.Remove(Cluster, stepDefinition);

            // convert the result from an ApiParameter to an OperationResult carrying its errors
            return AddErrors(new OperationResult(), Guid.NewGuid(), result, LogError);
        }

        #endregion

        #region Worker Methods

        /// <summary>
        /// Add a Worker
        /// </summary>
        /// <param name="role">Role for this worker</param>
        /// <param name="machineName">Name of the machine this worker will reside on</param>
        /// <param name="serviceName">The name for this service</param>
        /// <param name="workflowThreads">The number of threads that can be allocated to workflow steps at the same time</param>
        /// <param name="pollingInterval">How many seconds between checks of the queue for new data</param>
        /// <param name="jobThreads">The number of jobs that can be done concurrently</param>
        /// <returns>DataOperationResult containing the added Worker</returns>
        public DataOperationResult<Worker> AddWorkerById(
            Role role, short workflowThreads, int pollingInterval, 
            short jobThreads, string hoursToRun, string machineName, string serviceName)
        {
            // call the data logic
            var result = WorkerLogic.Add(
               Cluster, role, workflowThreads, pollingInterval, jobThreads, machineName, serviceName, hoursToRun);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<Worker>(result.Payload);
        }
        /// <summary>
        /// Get an existing worker
        /// </summary>
        /// <param name="id">The ID of the worker we're looking for</param>
        /// <param name="machineName">The MachineName of the worker we're looking for</param>
        /// <param name="serviceName">The ServiceName of the worker we're looking for</param>
        /// <returns>DataOperationResult containing the array of Workers requested</returns>
        public DataOperationResult<Worker[]> GetWorker(int? id, string machineName, string serviceName)
        {
            // call the data logic 
            var result = WorkerLogic.Get(Cluster, id, machineName, serviceName);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<Worker[]>(result.Payload);
        }

        /// <summary>
        /// Modify an existing worker
        /// </summary>
        /// <param name="worker">The Worker to set on the server</param>
        /// <returns>DataOperationResult containing the updated Worker</returns>
        public DataOperationResult<Worker> SetWorker(Worker worker)
        {
            // call the data logic
            var result = WorkerLogic.Set(Cluster, worker);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<Worker>(result.Payload);
        }

        /// <summary>
        /// Remove an existing worker from persistence (give it a 0 id)
        /// </summary>
        /// <param name="worker">The Worker containing the 
        /// Id of the item we want to remove</param>
        /// <returns>OperationResult containing an error in any exception
        /// occurs even though we don't return any data.</returns>
        public OperationResult RemoveWorker(Worker worker)
        {
            // call the data logic
            var removed = WorkerLogic.Remove(Cluster, worker);

            // convert the result from an ApiParameter to a DataOperationResult
            OperationResult result = new OperationResult();

            // The OperationResult returned here carries the errors that WorkerLogic.Remove
            // reports. Any exception from that call propagates out, since this method has no try/catch.
            return AddErrors(result, Guid.NewGuid(), removed, LogError);
        }

        /// <summary>
        /// Sync a Worker
        /// </summary>
        /// <param name="worker">The Worker we're trying to Sync</param>
        /// <param name="waitForConfirmation">Optional: Specifies whether we want to confirm syncing or skip confirmation</param>
        /// <returns>DataOperationResult containing an error if it wasn't successful
        /// or a payload of null if it was successful</returns>
        public DataOperationResult<bool> SyncWorkerByObject(Worker worker, bool? waitForConfirmation)
        {
            // call the data logic
            var result = WorkerLogic.Sync(Cluster, worker, waitForConfirmation: waitForConfirmation);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<bool>(result.Payload);
        }


        /// <summary>
        /// Sync a Worker
        /// </summary>
        /// <param name="workerId">The ID of the Worker we're trying to Sync</param>
        /// <param name="waitForConfirmation">Optional: Specifies whether we want to confirm syncing or skip confirmation</param>
        /// <returns>DataOperationResult containing an error if it wasn't successful
        /// or a payload of null if it was successful</returns>
        public DataOperationResult<bool> SyncWorkerById(int? workerId, bool? waitForConfirmation)
        {
            // call the data logic
            var result = WorkerLogic.Sync(Cluster, workerId: workerId, waitForConfirmation: waitForConfirmation);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<bool>(result.Payload);
        }

        #endregion

        #region Workflow Methods

        /// <summary>
        /// Add a workflow
        /// </summary>
        /// <param name="specifiedGuid">Optional guid to ensure the activity is created with this guid</param>
        /// <param name="workflowBaseID">The base guid (generally you'll leave this null)</param>
        /// <param name="name">Name of the workflow to add</param>
        /// <returns>DataOperationResult containing the added workflow</returns>
        public DataOperationResult<ActivityProcess> AddWorkflow(Guid? specifiedGuid, Guid? workflowBaseID, string name, WorkItemType workItemType)
        {
            // call the data logic
            var result = ActivityProcessLogic.Add(this.Cluster, specifiedGuid, workflowBaseID, name, workItemType);

            // convert the result from an ApiParameter to a DataOperationResult
           
            return new DataOperationResult<ActivityProcess>(result.Payload);
        }
        /// <summary>
        /// Get an existing workflow
        /// </summary>
        /// <param name="id">Optional ID of the workflow we're looking for</param>
        /// <param name="name">Optional name of the workflow we're looking for</param>
        /// <param name="version">Optional version of the workflow we're looking for</param>
        /// <param name="includePending">Optional bool to also retrieve pending workflows</param>
        /// <returns>DataOperationResult containing the workflows requested</returns>
        public DataOperationResult<ActivityProcess[]> GetWorkflow(Guid? id, string name, int? version, bool? includePending)
        {
            // call the data logic
            var result = ActivityProcessLogic.Get(this.Cluster, id, name, version, includePending);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityProcess[]>(result.Payload);
        }

        /// <summary>
        /// Modify an existing workflow
        /// </summary>
        /// <param name="workflow">The workflow that has been modified on the client</param>
        /// <returns>DataOperationResult containing the updated workflow</returns>
        public DataOperationResult<ActivityProcess> SetWorkflowByObject(ActivityProcess workflow)
        {
            // call the data logic
            var result = ActivityProcessLogic.Set(this.Cluster, workflow);

            // convert the result from an ApiParameter to a DataOperationResult

            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Modify an existing workflow
        /// </summary>
        /// <param name="workflowId">The ID of the workflow we want to set</param>
        /// <param name="firstStepId">Condition overriding 
        /// the workflow's active step id. This can be used for debugging or 
        /// resuming a workflow in a certain place</param>
        /// <returns>DataOperationResult containing the updated workflow</returns>
        public DataOperationResult<ActivityProcess> SetWorkflowById(Guid? workflowId,
            Guid? firstStepId, WorkItemType? workItemType)
        {
            // call the data logic
            var result = ActivityProcessLogic.Set(
                this.Cluster, activityProcessId: workflowId, firstActivityId: firstStepId, workItemType: workItemType);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityProcess>(result.Payload);
        }
        /// <summary>
        /// Deactivate (soft delete) an existing workflow
        /// </summary>
        /// <param name="workflow">The workflow we want to deactivate</param>
        /// <param name="includeActivitys">Condition telling us whether to deactivate all the steps in the workflow as well.</param>
        /// <returns>DataOperationResult containing a bool saying whether the delete was successful</returns>
        public DataOperationResult<bool> RemoveWorkflowByObject(ActivityProcess workflow, bool includeActivitys)
        {
            // call the data logic
            var result = ActivityProcessLogic.Remove(this.Cluster, workflow, includeActivities: includeActivitys);

            // convert the result from an ApiParameter to a DataOperationResult

            return new DataOperationResult<bool>(!result.HasError());
        }

        /// <summary>
        /// Deactivate (soft delete) an existing workflow
        /// </summary>
        /// <param name="workflowId">The ID of the workflow we want to deactivate</param>
        /// <param name="includeActivitys">Optional: Condition telling us whether to deactivate all the steps in the workflow as well.</param>
        /// <returns>DataOperationResult containing a bool saying whether the delete was successful</returns>
        public DataOperationResult<bool> RemoveWorkflowById(Guid? workflowId, bool includeActivitys)
        {
            // call the data logic
            var result = ActivityProcessLogic.Remove(this.Cluster, activityProcessId: workflowId, includeActivities: includeActivitys);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<bool>(!result.HasError());
        }

        /// <summary>
        /// Copy an existing workflow
        /// </summary>
        /// <param name="workflowFrom">The workflow we want to copy</param>
        /// <param name="copiedName">Optional: name we want the new workflow to have</param>
        /// <param name="specifiedGuid">Optional guid to ensure the activity is created with this guid</param>
        /// <returns>DataOperationResult containing the modified workflow</returns>
        public DataOperationResult<ActivityProcess> CopyWorkflowByObject(
            ActivityProcess workflowFrom, string copiedName, Guid? specifiedGuid)
        {
            // call the data logic
            var result = ActivityProcessLogic.Copy(this.Cluster, workflowFrom, copiedName: copiedName, specifiedGuid: specifiedGuid);

            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Copy an existing workflow
        /// </summary>
        /// <param name="workflowId">The ID of the workflow we want to copy</param>
        /// <param name="copiedName">Optional: name we want the new workflow to have</param>
        /// <param name="specifiedGuid">Optional guid to ensure the activity is created with this guid</param>
        /// <returns>DataOperationResult containing the modified workflow</returns>
        public DataOperationResult<ActivityProcess> CopyWorkflowById(
            Guid? workflowId, string copiedName, Guid? specifiedGuid)
        {
            // call the data logic
            var result = ActivityProcessLogic.Copy(this.Cluster, activityProcessFromId: workflowId, copiedName: copiedName, specifiedGuid: specifiedGuid);

            // convert the result from an ApiParameter to a DataOperationResult

            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Check out an existing workflow
        /// </summary>
        /// <param name="workflow">The workflow we want to check out</param>
        /// <param name="userToken">The user that is checking out this workflow, if not specified, the current user is used.</param>
        /// <returns>DataOperationResult containing 
        /// a workflow if checking out branch or 
        /// null if checking out original</returns>
        public DataOperationResult<ActivityProcess> CheckOutWorkflowByObject(ActivityProcess workflow, string userToken)
        {
            // call the data logic
            var result = ActivityProcessLogic.CheckOut(this.Cluster, workflow, userToken: userToken);
            
            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Check out an existing workflow
        /// </summary>
        /// <param name="workflowId">The ID of the workflow we want to check out</param>
        /// <param name="userToken">The user that is checking out this workflow, if not specified, the current user is used.</param>
        /// <returns>DataOperationResult containing 
        /// a workflow if checking out branch or 
        /// null if checking out original</returns>
        public DataOperationResult<ActivityProcess> CheckOutWorkflowById(Guid? workflowId, 
            string userToken)
        {
            // call the data logic
            var result = ActivityProcessLogic.CheckOut(this.Cluster, activityProcessId: workflowId, userToken: userToken);
            
            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Check in an existing workflow
        /// </summary>
        /// <param name="workflowCheckedOut">The workflow we want to check in</param>
        public DataOperationResult<ActivityProcess> CheckInWorkflowByObject(
            ActivityProcess workflowCheckedOut, string userToken,
            bool? updateInflight, Activity inFlightStep)
        {
            // call the data logic
            var result = ActivityProcessLogic.CheckIn(
                this.Cluster, workflowCheckedOut, 
                userToken: userToken, 
                updateInflight: updateInflight, 
                inFlightActivity: inFlightStep);

            // convert the result from an ApiParameter to a DataOperationResult

            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Checks in a workflow picked by id rather than by object. It passes workflowIdCheckedOut
        /// as the named workflowId argument and leaves CheckIn's workflow-object argument to its
        /// default, the same pattern the other ById methods use. userToken, updateInflight and
        /// inFlightStep are forwarded unchanged, so a null updateInflight reaches CheckIn as null
        /// rather than being resolved to true or false here. The returned DataOperationResult holds
        /// whatever ActivityProcess CheckIn puts in its payload.
        /// </summary>
        public DataOperationResult<ActivityProcess> CheckInWorkflowById(Guid? workflowIdCheckedOut,
            string userToken, bool? updateInflight, Activity inFlightStep)
        {
            // call the data logic
            var result = ActivityProcessLogic.CheckIn(
                this.Cluster, activityProcessId: workflowIdCheckedOut, 
                userToken: userToken, updateInflight: updateInflight, inFlightActivity: inFlightStep);

            // convert the result from an ApiParameter to a DataOperationResult

            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Undo the checkout of an existing workflow
        /// </summary>
        /// <param name="workflowCheckedOut">The workflow we want to stop checking out</param>
        /// <param name="userToken">The user that is checking out this workflow, if not specified, the current user is used.</param>
        /// <returns>DataOperationResult containing the workflow</returns>
        public DataOperationResult<ActivityProcess> UndoCheckOutWorkflowByObject(ActivityProcess workflowCheckedOut, string userToken)
        {
            // call the data logic
            var result = ActivityProcessLogic.UndoCheckOut(this.Cluster, workflowCheckedOut, userToken: userToken);
 
            // convert the result from an ApiParameter to a DataOperationResult
            return new DataOperationResult<ActivityProcess>(result.Payload);
        }

        /// <summary>
        /// Undo the checkout of an existing workflow
        /// </summary>
        /// <param name="workflowId">The ID of the workflow we want to stop checking out</param>
        /// <param name="userToken">The user that is checking out this workflow, if not specified, the current user is used.</param>
        /// <returns>DataOperationResult containing the workflow</returns>
        public DataOperationResult<ActivityProcess> UndoCheckOutWorkflowById(Guid? workflowId, string userToken)
        {
            // call the data logic
            var result = ActivityProcessLogic.UndoCheckOut(this.Cluster, activityProcessId: workflowId, userToken: userToken);

            // convert the result from an ApiParameter to a DataOperationResult

            return new DataOperationResult<ActivityProcess>(result.Payload);
        }
        #endregion

        #region Activity Methods

        /// <summary>
        /// Add an activity
        /// </summary>
        /// <param name="workflow">Workflow to insert the activity to</param>
        /// <param name="specifiedGuid">Optional guid to ensure the activity is created with this guid</param>
        /// <param name="PositiveNextActivity">Next step to go to if this step is successful</param>
        /// <param name="NegativeNextActivity">Next step to go to if this step fails</param>
        /// <param name="retryCount">Number of retries before performing the negative next action (if it exists)</param>
        /// <param name="definitionID">The Activity Definition guid that will describe this activity</param>
        /// <param name="ActivityParameters">An xml formatted set of parameters to pass into the activity when it is executed</param>
        /// <param name="routingExpression">An expression to determine the routing of this event (if not provided, then the positive/negative will be used)</param>
        /// <param name="metaData">A meta-data property to keep human display settings as well as other non-breaking info</param>
        /// <returns>DataOperationResult containing the added activity</returns>
        public DataOperationResult<Activity> AddActivityByObject(ActivityProcess workflow, Guid? specifiedGuid, Guid? PositiveNextActivity, Guid? NegativeNextActivity,
            short retryCount, Guid definitionID, string ActivityParameters, string routingExpression, Guid? breakoutWorkflowId, string metaData)
        {
            //call the add method
            var result = ActivityLogic.Add(Cluster, workflow, specifiedGuid: specifiedGuid,positiveNextActivity: PositiveNextActivity, negativeNextActivity: NegativeNextActivity, retryCount: retryCount, activityDefinitionId: definitionID, activityParameters:ActivityParameters, routingExpression: routingExpression, metaData: metaData);
            //return the activity
            return new DataOperationResult<Activity>(result.Payload);
        }

        #endregion
    }
}

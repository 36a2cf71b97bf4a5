/*
 * Exposes job-script, scheduled-job, hold, manual-queue and work-item operations as service calls,
 * each a single pass-through to a static logic class under Capture.Core.Data, with Cluster always
 * passed as the first argument. Every method wraps its outcome in a DataOperationResult. Calls
 * that return bool report only whether the logic result had no error. The others forward the logic
 * result's Payload and add no error information of their own. Most operations come in pairs, one
 * taking a whole object and one taking a Guid id, which call the same logic method with different
 * named arguments; no state other than Cluster is shared and no call order is required.
 */
using Logging = EVVIVO.Logging.Multicast;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using BinReflection;
using Capture.Core.Data;
using Capture.Core.Data.Api.Jobs;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.Jobs;
using Capture.Core.Data.WorkItems;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;
using Hold = Capture.Core.Data.Api.WorkItems.Hold;
using JobSchedule = Capture.Core.Data.Api.Jobs.JobSchedule;
using JobScript = Capture.Core.Data.Api.Jobs.JobScript;
using ManualQueueItem = Capture.Core.Data.WorkItems.ManualQueueItem;
using ScheduledJob = Capture.Core.Data.Api.Jobs.ScheduledJob;

namespace CoreService
{
    // NOTE: If you change the class name "CoreService" here, you must also update the reference to "CoreService" in Web.config and in the associated .svc file.
    public partial class CoreService : ICoreService
    {
        /// <summary>
        /// Yields true only when JobScriptLogic.Set reports no error, so any error detail on that
        /// result is dropped and the caller sees just false. The list is forwarded unchanged; this
        /// method does no checks of its own.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> SetJobScriptParameter(List<ParameterBase> parameterList)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.Jobs.JobScriptLogic.Set(Cluster, parameterList: parameterList).HasError() == false
            );
        }
        /// <summary>
        /// Shares JobScriptLogic.Remove with RemoveJobScriptById; only the named argument differs.
        /// The permanent flag is forwarded as given, and its effect is decided by Remove.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> RemoveJobScriptByObject(JobScript jobScript, bool permanent)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.Jobs.JobScriptLogic.Remove(Cluster, jobScript, permanent: permanent).HasError() == false
            );
        }
        /// <summary>
        /// The named argument id selects the id form of Remove; a null id is forwarded as null
        /// rather than rejected here.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> RemoveJobScriptById(Guid? id, bool permanent)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.Jobs.JobScriptLogic.Remove(Cluster, id: id, permanent: permanent).HasError() == false
            );
        }
        /// <summary>
        /// Every argument is passed by name, so the parameter order of this contract need not match
        /// ScheduledJobLogic.Add. Only Payload is returned, so on failure the caller gets whatever
        /// Payload holds, with no error flag.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<ScheduledJob> AddScheduledJobByObject(JobScript jobScript, string name, JobSchedule jobSchedule, string displayName, DateTime? nextRuntime, bool? runNow, ParameterList parameterList, string parameters, string limiter, bool? enabled, Guid? specifiedId, bool? systemCreated)
        {
            return new CoreServiceTypes.Common.DataOperationResult<ScheduledJob>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Add(Cluster, jobScript: jobScript, name: name, jobSchedule: jobSchedule, displayName: displayName, nextRuntime: nextRuntime, runNow: runNow, parameterList: parameterList, parameters: parameters, limiter: limiter, enabled: enabled, specifiedId: specifiedId, systemCreated: systemCreated).Payload
            );
        }
        /// <summary>
        /// Differs from AddScheduledJobByObject only in naming the script and schedule by Guid. The
        /// ids come first here and name follows, which is harmless because all arguments are named.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<ScheduledJob> AddScheduledJobById(Guid? jobScriptId, Guid? jobScheduleId, string name, string displayName, DateTime? nextRuntime, bool? runNow, ParameterList parameterList, string parameters, string limiter, bool? enabled, Guid? specifiedId, bool? systemCreated)
        {
            return new CoreServiceTypes.Common.DataOperationResult<ScheduledJob>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Add(Cluster, jobScriptId: jobScriptId, jobScheduleId: jobScheduleId, name: name, displayName: displayName, nextRuntime: nextRuntime, runNow: runNow, parameterList: parameterList, parameters: parameters, limiter: limiter, enabled: enabled, specifiedId: specifiedId, systemCreated: systemCreated).Payload
            );
        }
        /// <summary>
        /// All filters are nullable and forwarded by name. How a null filter combines with the
        /// others is decided by ScheduledJobLogic.Get, and the matches come back as an array.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<ScheduledJob[]> GetScheduledJobByObject(JobScript jobScript, JobSchedule jobSchedule, Guid? id, ParameterList parameterList, string parameters, JobType? type)
        {
            return new CoreServiceTypes.Common.DataOperationResult<ScheduledJob[]>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Get(Cluster, jobScript: jobScript, jobSchedule: jobSchedule, scheduledJobId: id, parameterList: parameterList, parameters: parameters, type: type).Payload
            );
        }
        /// <summary>
        /// Same query as GetScheduledJobByObject, but the script and schedule are identified by
        /// Guid.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<ScheduledJob[]> GetScheduledJobById(Guid? jobScriptId, Guid? jobScheduleId, Guid? id, ParameterList parameterList, string parameters, JobType? type)
        {
            return new CoreServiceTypes.Common.DataOperationResult<ScheduledJob[]>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Get(Cluster, jobScriptId: jobScriptId, jobScheduleId: jobScheduleId, scheduledJobId: id, parameterList: parameterList, parameters: parameters, type: type).Payload
            );
        }
        /// <summary>
        /// Sends the whole object to ScheduledJobLogic.Set and returns its Payload, presumably the
        /// stored job.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<ScheduledJob> SetScheduledJobByObject(ScheduledJob scheduledJob )
        {
            return new CoreServiceTypes.Common.DataOperationResult<ScheduledJob>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Set(Cluster, scheduledJob: scheduledJob).Payload
            );
        }
        /// <summary>
        /// Update by id in which each nullable field is forwarded individually. Which nulls mean
        /// "leave unchanged" is up to ScheduledJobLogic.Set, not this method.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<ScheduledJob> SetScheduledJobById(Guid? scheduledJobId, string displayName, DateTime? nextRuntime, bool? runNow, ParameterList parameterList, string parameters, string limiter, ItemStatus? status, bool? enabled, string scriptBlock, Guid? jobScheduleId, bool? systemCreated)
        {
            return new CoreServiceTypes.Common.DataOperationResult<ScheduledJob>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Set(Cluster, scheduledJobId: scheduledJobId, displayName: displayName, nextRuntime: nextRuntime, runNow: runNow, parameterList: parameterList, parameters: parameters, limiter: limiter, status: status, enabled: enabled, scriptBlock: scriptBlock, jobScheduleId: jobScheduleId, systemCreated: systemCreated).Payload
            );
        }
        /// <summary>
        /// A bool result: true only when ScheduledJobLogic.Remove reports no error.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> RemoveScheduledJobByObject(ScheduledJob scheduledJob)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Remove(Cluster, scheduledJob: scheduledJob).HasError() == false
            );
        }
        /// <summary>
        /// Id form of RemoveScheduledJobByObject, with the same no-error-means-true rule.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> RemoveScheduledJobById(Guid? scheduledJobId)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.Jobs.ScheduledJobLogic.Remove(Cluster, scheduledJobId: scheduledJobId).HasError() == false
            );
        }
        /// <summary>
        /// specifiedGuid is forwarded so the caller can choose the new hold's id. The created Hold
        /// is returned through Payload.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<Hold> AddHold(Guid? specifiedGuid, string name, string displayName, string verifyHoldScript, string postHoldScript, TimeSpan? holdVerifyInterval)
        {
            return new CoreServiceTypes.Common.DataOperationResult<Hold>(
                Capture.Core.Data.WorkItems.HoldLogic.Add(Cluster, specifiedGuid: specifiedGuid, name: name, displayName: displayName, verifyHoldScript: verifyHoldScript, postHoldScript: postHoldScript, holdVerifyInterval: holdVerifyInterval).Payload
            );
        }
        /// <summary>
        /// Any mix of id, name and display name is forwarded as filters, and the matching holds
        /// come back as an array.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<Hold[]> GetHold(Guid? holdId, string name, string displayName)
        {
            return new CoreServiceTypes.Common.DataOperationResult<Hold[]>(
                Capture.Core.Data.WorkItems.HoldLogic.Get(Cluster, holdId: holdId, name: name, displayName: displayName).Payload
            );
        }
        /// <summary>
        /// Unlike SetScheduledJobByObject, this reports only success as a bool and does not return
        /// the updated hold. The separate display name, script and interval arguments are passed
        /// alongside the hold object.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> SetHoldByObject(Hold hold, string displayName, string verifyHoldScript, string postHoldScript, TimeSpan? holdVerifyInterval)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.WorkItems.HoldLogic.Set(Cluster, hold: hold, displayName: displayName, verifyHoldScript: verifyHoldScript, postHoldScript: postHoldScript, holdVerifyInterval: holdVerifyInterval).HasError() == false
            );
        }
        /// <summary>
        /// Id form of SetHoldByObject; true only when HoldLogic.Set reports no error.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> SetHoldById(Guid? holdId, string displayName, string verifyHoldScript, string postHoldScript, TimeSpan? holdVerifyInterval)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.WorkItems.HoldLogic.Set(Cluster, holdId: holdId, displayName: displayName, verifyHoldScript: verifyHoldScript, postHoldScript: postHoldScript, holdVerifyInterval: holdVerifyInterval).HasError() == false
            );
        }
        /// <summary>
        /// True only when HoldLogic.Remove reports no error for the given object.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> RemoveHoldByObject(Hold hold)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.WorkItems.HoldLogic.Remove(Cluster, hold: hold).HasError() == false
            );
        }
        /// <summary>
        /// Id form of RemoveHoldByObject.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> RemoveHoldById(Guid? holdId)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.WorkItems.HoldLogic.Remove(Cluster, holdId: holdId).HasError() == false
            );
        }
        /// <summary>
        /// Releases the hold on a batch rather than a Hold record. The error flag and message are
        /// forwarded, and the resulting Batch is returned through Payload.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<Batch> ReleaseHoldByObject(Batch batch, bool error, string errorMessage)
        {
            return new CoreServiceTypes.Common.DataOperationResult<Batch>(
                Capture.Core.Data.WorkItems.HoldLogic.Release(Cluster, batch: batch, error: error, errorMessage: errorMessage).Payload
            );
        }
        /// <summary>
        /// Same release as ReleaseHoldByObject, with the batch named by Guid.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<Batch> ReleaseHoldById(Guid? batchId, bool error, string errorMessage)
        {
            return new CoreServiceTypes.Common.DataOperationResult<Batch>(
                Capture.Core.Data.WorkItems.HoldLogic.Release(Cluster, batchId: batchId, error: error, errorMessage: errorMessage).Payload
            );
        }
        /// <summary>
        /// Each filter is nullable and forwarded by name; entryDateFrom and entryDateTo bound the
        /// entry date, and their exact inclusiveness is set by ManualQueueLogic.Search.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<ManualQueueItem[]> SearchManualQueue(Guid? itemId, Guid? stepDefinitionId, DateTime? entryDateFrom, DateTime? entryDateTo, int? userId, string displayField, Guid? stepId)
        {
            return new CoreServiceTypes.Common.DataOperationResult<ManualQueueItem[]>(
                Capture.Core.Data.WorkItems.ManualQueueLogic.Search(Cluster, itemId: itemId, stepDefinitionId: stepDefinitionId, entryDateFrom: entryDateFrom, entryDateTo: entryDateTo, userId: userId, displayField: displayField, activityId: stepId).Payload
            );
        }
        /// <summary>
        /// Forwards the work item and the optional status to WorkItemLogic.Set; true only when that
        /// call reports no error.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> SetWorkItem(WorkItem workItem, ItemStatus? status)
        {
            return new CoreServiceTypes.Common.DataOperationResult<bool>(
                Capture.Core.Data.WorkItems.WorkItemLogic.Set(Cluster, workItem: workItem, status: status).HasError() == false
            );
        }
    }
}

/*
 * Applies a status change to a work item that comes down the pipeline and logs it as an event. For
 * a batch or a document, it reloads the stored item through WorkItemUtility, saves the new status
 * with BatchLogic or DocumentLogic, then logs counts and activity details; for a scheduled job it
 * does the same through ScheduledJobLogic. Last, it sets the status on the passed-in object
 * itself. When no status is given, nothing is changed.
 */
namespace Capture.Core.Data.WorkItems
{
  using System;
  using System.Linq;

  using ApiGenerator.Contracts.Objects;
  using ApiGenerator.Contracts.GenerationAttributes;
  using ApiGenerator.Contracts.GenerationAttributes.Method;
  using ApiGenerator.Contracts.GenerationAttributes.Parameter;
  using ApiGenerator.Contracts.GenerationAttributes.Class;
  using EVVIVO.Logging.Multicast.Contracts.LogCodes;

  [GenerateApi(default(ApiTarget))]
  public class WorkItemLogic
  {
    [ApiMethod(Verb = "Set", Noun = "WorkItem")]
    public static ApiReturn Set([SessionInject]ApiParameter<Capture.Core.Data.Contracts.Configuration.ICluster> cluster, [Pipeline]ApiParameter<WorkItem> workItem, ApiParameter<Capture.Core.Data.Contracts.WorkItems.ItemStatus?> status = null, ApiParameter<string> worker = null)
    {
      var returnResult = new ApiReturn();

      // Each parameter is unwrapped with null as the fallback, so an omitted status or worker is
      // null from here on.
      var clusterLocal = GenerateApiHelper.GetApiParameterValue<Capture.Core.Data.Contracts.Configuration.ICluster>(cluster, null);
      var workItemLocal = GenerateApiHelper.GetApiParameterValue<WorkItem>(workItem, null);
      var statusLocal = GenerateApiHelper.GetApiParameterValue<Capture.Core.Data.Contracts.WorkItems.ItemStatus?>(status, null);
      var workerLocal = GenerateApiHelper.GetApiParameterValue<string>(worker, null);

      if (statusLocal.HasValue)
      {
        // A work item without a core database is logged with an empty database id rather than
        // failing.
        var databaseId = workItemLocal.CoreDb == null ? "" : workItemLocal.CoreDb.Id;
        if (workItemLocal is Batch || workItemLocal is Document)
        {
          var userToken = workItemLocal.LockedUserToken;
          // Activity and process ids fall back to null and their names to empty strings, so an
          // item outside any workflow step can still be logged.
          Guid? activityId = workItemLocal.Activity == null ? null : (Guid?)workItemLocal.Activity.ID;

          var activityName = workItemLocal.Activity == null ? "" : workItemLocal.Activity.Name;

          Guid? activityProcessId = workItemLocal.ActivityProcess == null ? null : (Guid?)workItemLocal.ActivityProcess.ID;

          var activityProcessName = workItemLocal.ActivityProcess == null ? "" : workItemLocal.ActivityProcess.Name;

          if (workItemLocal is Batch)
          {
            var batch = (Batch)workItemLocal;

            // Missing document or page collections count as zero instead of throwing.
            var documentCount = batch.Documents == null ? 0 : batch.Documents.Count();
            var pageCount = batch.AllPages == null ? 0 : batch.AllPages.Count();

            //this updates the batch status on the database object passed-in. this is needed for event logging
            var batchApi = WorkItemUtility.EnsureBatch((Capture.Core.Data.Configuration.Cluster)clusterLocal, workItemLocal.BatchID, null);
            if (batchApi != null)
            {
              // The wrapped cluster and status parameters are passed on, not the unwrapped values;
              // the save is skipped when the batch cannot be loaded.
              BatchLogic.Set(cluster, batchApi, status);
            }

            // The batch event puts the status straight after the batch id and passes null where
            // the document event passes the document GUID.
            EventSources.LogWorkItemStatusChange(Codes.Core_CoreService_BatchStatusChanged, workItemLocal.BatchID, statusLocal, databaseId, null, documentCount, null, userToken, pageCount, activityId, activityName, activityProcessId, activityProcessName, workerLocal);
          }
          else
          {
            var document = (Document)workItemLocal;
            var pageCount = document.Pages == null ? 0 : document.Pages.Count();

            //this updates the document status on the database object passed-in. this is needed for event logging
            var documentApi = WorkItemUtility.EnsureDocument((Capture.Core.Data.Configuration.Cluster)clusterLocal, workItemLocal.BatchID, workItemLocal.GUID);
            if (documentApi != null)
            {
              DocumentLogic.Set((Capture.Core.Data.Configuration.Cluster)clusterLocal, documentApi, status);
            }

            // A document event passes its GUID and a count of 1, and it puts the status in a later
            // argument position than the batch event does.
            EventSources.LogWorkItemStatusChange(Codes.Core_CoreService_DocumentStatusChanged, workItemLocal.BatchID, null, databaseId, workItemLocal.GUID, 1, statusLocal, userToken, pageCount, activityId, activityName, activityProcessId, activityProcessName, workerLocal);
          }
        }
        else if (workItemLocal is Capture.Core.Data.Jobs.ScheduledJob)
        {
          var scheduledJobLocal = (Capture.Core.Data.Jobs.ScheduledJob)workItemLocal;

          //this updates the scheduled job status on the database object passed-in. this is needed for event logging
          var scheduledJobApi = WorkItemUtility.EnsureScheduledJob(clusterLocal, scheduledJobLocal.JobScriptId, scheduledJobLocal.JobScheduleId, scheduledJobLocal.Id);
          if (scheduledJobApi != null)
          {
            Capture.Core.Data.Jobs.ScheduledJobLogic.Set((Capture.Core.Data.Configuration.Cluster)clusterLocal, scheduledJobApi, status: statusLocal);
          }

          // Reading statusLocal.Value cannot throw here, because HasValue was checked above.
          EventSources.LogJobStatusChange(Codes.Core_Worker_JobStatusChanged, databaseId, scheduledJobLocal.JobScriptId, scheduledJobLocal.JobScriptName, scheduledJobLocal.Type, statusLocal.Value, scheduledJobLocal.Name, workerLocal);
        }

        //this is for non-event logging. other code depends on it. don't remove unless it's ok to break other code
        workItemLocal.Status = statusLocal.Value;
      }

      // The new, empty ApiReturn is always what comes back; the results of the inner Set calls are
      // not passed on.
      return returnResult;
    }
  }
}

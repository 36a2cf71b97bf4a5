/*
 * Exposes service operations for unlocking batches and keeping them alive, listing workflows
 * without their activities, searching and counting scheduled jobs and work queue items, exporting
 * a batch as bytes, handling cache path temp folders, and reading and changing monitor databases.
 * Most operations follow one pattern: create a fresh Guid, log the call under it, hand the work to
 * a logic class together with the shared Cluster, and put the payload or any caught exception into
 * an OperationResult or DataOperationResult. The helper and monitor database wrappers near the end
 * skip logging and exception handling. SyncConfig replaces Cluster, so every call made after it
 * goes through the new connection. DownloadBatch builds its temp file under the static _tempDir,
 * so that field must hold a directory before it is called.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web.Services;
using Capture.Core.Data;
using Capture.Core.Data.Access;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.DataLayer;
using Capture.Core.Utility;
using CoreService;
using CoreServiceTypes.Common;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;
using Capture.Core.Data.WorkItems;
using CoreServiceTypes;
using ItemStatus = Capture.Core.Data.Contracts.WorkItems.ItemStatus;
using HoldStatus = Capture.Core.Data.Contracts.WorkItems.HoldStatus;
using WorkItemType = Capture.Core.Data.Contracts.Configuration.WorkItemType;
using DatabaseInformation = Capture.Core.Data.Configuration.Databases.DatabaseInformation;
using System.Linq;
using System.Runtime.Caching;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Api.Jobs;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Jobs;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using ActivityProcess = Capture.Core.Data.Api.Configuration.ActivityProcess;
using CachePath = Capture.Core.Data.Api.Configuration.CachePath;
using MonitorDatabase = Capture.Core.Data.Api.Configuration.MonitorDatabase;
using ScheduledJob = Capture.Core.Data.Api.Jobs.ScheduledJob;

namespace CoreService
{
  public partial class CoreService : ICoreService
  {
    #region Variable Declarations

    /// <summary>
    /// Static, so one directory is shared by every instance of the service. DownloadBatch combines
    /// it with a per-call Guid to name its export file.
    /// </summary>
    private static string _tempDir;

    #endregion

    #region Unlock

    /// <summary>
    /// Unlocking is allowed when the caller's token matches the batch's LockedUserToken, ignoring
    /// case, or when adminUser is true. string.Compare treats two nulls as equal, so a null
    /// userToken matches a batch whose LockedUserToken is also null. Failures are reported as
    /// messages in the result rather than thrown. On success nothing is added to ResultMessages.
    /// </summary>
    public OperationResult UnlockBatch(Guid batchId, bool unlockWorker = false, bool unlockUser = false, string userToken = null, bool adminUser = false)
    {
        Guid uid = Guid.NewGuid();
        LogWebServiceCall(uid, batchId, "UnlockBatch", batchId, unlockWorker, unlockUser, userToken);

        OperationResult result = new OperationResult();

        // A null batch means it could not be obtained for this token. That case goes to the else
        // branch, which reports "Failed to unlock." and writes no structural change log.
        Batch batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
        if (batch != null)
        {
          try
          {
            if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0 || adminUser)
            {
              // unlockWorker and unlockUser are passed to BatchLogic.Unlock unchanged. A false
              // Payload is turned into a Failure message.
              if (!BatchLogic.Unlock(Cluster, batch, unlockWorker, unlockUser).Payload)
              {
                result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = "Failed to unlock.", State = OperationResultState.Failure }));
              }
            }
            else
            {
              result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Failure }));
            }
          }
          catch (Exception ex)
          {
            // Two Error messages are added: a short summary first, then the full exception text.
            result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = "Failed to unlock.", State = OperationResultState.Error }));
            result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Error }));
          }
          // Runs whenever the batch was found, including after a lock mismatch, a failed unlock or
          // a caught exception. It is skipped only when EnsureBatch returned null.
          LogStructuralChanges(batchId, null, null, null, null, Codes.Core_CoreService_UnLockBatch, userToken);
        }
        else
        {
          result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = "Failed to unlock.", State = OperationResultState.Failure }));
        }

        return result;
    }

    #endregion

    #region Keep Alive

    /// <summary>
    /// The batch lifetime is extended only as a side effect of EnsureBatch, so this method never
    /// touches a timestamp itself. It sets Success only when a batch came back; otherwise it adds
    /// an Error message.
    /// </summary>
    public OperationResult KeepBatchAlive(Guid batchId, string userToken = null)
    {
        Guid uid = Guid.NewGuid();
        LogWebServiceCall(uid, batchId, "KeepBatchAlive", batchId, userToken);


        OperationResult result = new OperationResult();

        Batch batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
        if (batch != null)
        {
          result.State = OperationResultState.Success; // Creation of the object will cause it to update the time stamp.
        }
        else
        {
          result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = "Failed to refresh timeout on Batch cache.", State = OperationResultState.Error }));
        }
        return result;
    }

    #endregion

    #region Get Configuration

    /// <summary>
    /// Get a list of workflow based from search parameters a lite version where all activities for each range are not loaded
    /// </summary>
    /// <param name="id">ID of the workflow</param>
    /// <param name="name">Name of the workflow</param>
    /// <param name="version">Version number of the workflow</param>
    /// <param name="includePending">Include pending activities</param>
    /// <returns>List of workflows existing in the database that match the search parameters</returns>
    public DataOperationResult<ActivityProcess[]> GetWorkflowLite(
      Guid? id,
      string name,
      int? version,
      bool? includePending)
    {
        Guid uid = Guid.NewGuid();
        LogWebServiceCall(uid, Guid.Empty, "GetWorkflowLite", id, name, version, includePending);

        DataOperationResult<ActivityProcess[]> result = new DataOperationResult<ActivityProcess[]>();
        try
        {
          // If Payload were null, ToList would throw an ArgumentNullException, which the catch
          // below reports as an Error message with Data left unset.
          List<ActivityProcess> activityProcess = ActivityProcessLogic.Get(Cluster, activityProcessId: id, name: name, version: version, includePending:  includePending).Payload.ToList();
          // The full processes are loaded first and Activities is cleared on each one afterwards.
          // The lookup itself is therefore no lighter; only the returned data is trimmed.
          for (int index = 0; index < activityProcess.Count; index++)
          {
            activityProcess[index].Activities = null;
          }
          result.Data = activityProcess.ToArray();
        }
        catch (Exception ex)
        {
          result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Error }));
        }

        return result;
    }

    #endregion

    #region Jobs

    /// <summary>
    /// Returns all jobs found.
    /// </summary>
    /// <param name="name">Full or partial name name of the job.</param>
    /// <param name="displayName">Full or partial  display name of the job.</param>
    /// <param name="lockedWorkerId">Worker that has locked the job.</param>
    /// <param name="status">Job status.</param>
    /// <param name="jobInstanceId">Job Instance id.</param>
    /// <param name="lastRuntimeFrom">Earliest last runtime.</param>
    /// <param name="lastRuntimeTo">Latest last runtime.</param>
    /// <param name="nextRuntimeFrom">Earliest next runtime.</param>
    /// <param name="nextRuntimeTo">Latest next runtime.</param>
    /// <param name="systemCreated">Job created by the system.</param>
    /// <param name="pageSize">Number of rows returned.</param>
    /// <param name="pageNumber">Page number.</param>
    /// <returns>Collection of jobs.</returns>
    public DataOperationResult<ScheduledJob[]> SearchScheduledJobs(
      string name,
      string displayName,
      int? lockedWorkerId,
      int? status,
      Guid? jobInstanceId,
      DateTime? lastRuntimeFrom,
      DateTime? lastRuntimeTo,
      DateTime? nextRuntimeFrom,
      DateTime? nextRuntimeTo,
      bool? systemCreated,
      string orderByColumn,
      string orderByDirection,
      int? pageSize,
      int? pageNumber)
    {
        Guid uid = Guid.NewGuid();
        // Only the method name is logged here. None of the search filters are passed to the log.
        LogWebServiceCall(uid, Guid.Empty, "SearchScheduledJobs");

        DataOperationResult<ScheduledJob[]> result = new DataOperationResult<ScheduledJob[]>();
        try
        {
            // Every filter, including orderByColumn and orderByDirection, is passed to
            // ScheduledJobLogic.Search unchanged and in declaration order.
            List<ScheduledJob> scheduledJobs =
              ScheduledJobLogic.Search(
                Cluster,
                name,
                displayName,
                lockedWorkerId,
                status,
                jobInstanceId,
                lastRuntimeFrom,
                lastRuntimeTo,
                nextRuntimeFrom,
                nextRuntimeTo,
                systemCreated,
                orderByColumn,
                orderByDirection,
                pageSize,
                pageNumber).Payload.ToList();

            result.Data = scheduledJobs.ToArray();
        }
        catch (Exception ex)
        {
          result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Error }));
        }

        return result;
    }

    /// <summary>
    /// Returns the count of jobs found.
    /// </summary>
    /// <param name="name">Full or partial name name of the job.</param>
    /// <param name="displayName">Full or partial  display name of the job.</param>
    /// <param name="lockedWorkerId">Worker that has locked the job.</param>
    /// <param name="status">Job status.</param>
    /// <param name="jobInstanceId">Job instance id.</param>
    /// <param name="lastRuntimeFrom">Earliest last runtime.</param>
    /// <param name="lastRuntimeTo">Latest last runtime.</param>
    /// <param name="nextRuntimeFrom">Earliest next runtime.</param>
    /// <param name="nextRuntimeTo">Latest next runtime.</param>
    /// <param name="systemCreated">Job created by the system.</param>
    /// <param name="pageSize">Number of rows returned.</param>
    /// <param name="pageNumber">Page number.</param>
    /// <returns>The count of jobs.</returns>
    public DataOperationResult<int> SearchScheduledJobsCount(
      string name,
      string displayName,
      int? lockedWorkerId,
      int? status,
      Guid? jobInstanceId,
      DateTime? lastRuntimeFrom,
      DateTime? lastRuntimeTo,
      DateTime? nextRuntimeFrom,
      DateTime? nextRuntimeTo,
      bool? systemCreated,
      string orderByColumn,
      string orderByDirection,
      int? pageSize,
      int? pageNumber)
    {
        Guid uid = Guid.NewGuid();
        LogWebServiceCall(uid, Guid.Empty, "SearchScheduledJobsCount");

        DataOperationResult<int> result = new DataOperationResult<int>();
        try
        {
          // Takes the same argument list as SearchScheduledJobs, including the ordering and paging
          // values, so a caller can pass identical filters to both calls.
          int rowCount =
            ScheduledJobLogic.SearchCount(
              Cluster,
              name,
              displayName,
              lockedWorkerId,
              status,
              jobInstanceId,
              lastRuntimeFrom,
              lastRuntimeTo,
              nextRuntimeFrom,
              nextRuntimeTo,
              systemCreated,
              orderByColumn,
              orderByDirection,
              pageSize,
              pageNumber).Payload;

            result.Data = rowCount;
        }
        catch (Exception ex)
        {
          result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Error }));
        }

        return result;
    }

    #endregion

    #region Work Queue

    /// <summary>
    /// Number of work items.
    /// </summary>
    /// <param name="userId">User.</param>
    /// <param name="workerId">User's worker.</param>
    /// <param name="cacheDatabaseId">Cache database.</param>
    /// <param name="cachePathId">Cache path id.</param>
    /// <param name="stepId">Step.</param>
    /// <param name="roleId">Role.</param>
    /// <param name="dueDateFrom">Due date from.</param>
    /// <param name="dueDateTo">Due date to.</param>
    /// <param name="status">Item status.</param>
    /// <param name="workItemType">Item type.</param>
    /// <param name="itemId">Item id.</param>
    /// <param name="stepActive">Step active.</param>
    /// <param name="suspended">Suspended.</param>
    /// <param name="holdId">Hold id.</param>
    /// <param name="holdStatus">Hold status.</param>
    /// <param name="workerTimestampFrom">Worker lock timestamp from.</param>
    /// <param name="workerLockTimestampTo">Worker lock timestamp to.</param>
    /// <param name="userToken">User token.</param>
    /// <param name="activityName">Activity name.</param>
    /// <param name="activityProcessName">Activity process name.</param>
    /// <returns>Number of work items.</returns>
    public DataOperationResult<int> SearchWorkQueueCount(
      int? userId,
      int? workerId,
      int? cacheDatabaseId,
      int? cachePathId,
      Guid? stepId,
      Guid? roleId,
      DateTime? dueDateFrom,
      DateTime? dueDateTo,
      ItemStatus? status,
      WorkItemType? workItemType,
      Guid? itemId,
      bool? stepActive,
      bool? suspended,
      Guid? holdId,
      HoldStatus? holdStatus,
      DateTime? workerTimestampFrom,
      DateTime? workerLockTimestampTo,
      string userToken,
      string activityName,
      string activityProcessName)
    {
        Guid uid = Guid.NewGuid();
        LogWebServiceCall(uid, Guid.Empty, "SearchWorkQueueCount");

        DataOperationResult<int> result = new DataOperationResult<int>();
        try
        {
          // The fourth argument, between workerId and cacheDatabaseId, is always null. That filter
          // cannot be set through this method.
          int rowCount = WorkQueueLogic.SearchCount(
            Cluster, 
            userId, 
            workerId, 
            null,
            cacheDatabaseId, 
            cachePathId, 
            stepId, 
            roleId, 
            dueDateFrom, 
            dueDateTo, 
            status, 
            workItemType, 
            itemId, 
            stepActive, 
            suspended,
            holdId, 
            holdStatus, 
            workerTimestampFrom, 
            workerLockTimestampTo, 
            userToken, 
            activityName,
            activityProcessName).Payload;

            result.Data = rowCount;
        }
        catch (Exception ex)
        {
          result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Error }));
        }

        return result;
    }
    #endregion

    #region Utility

    /// <summary>
    /// Sync configuration.
    /// </summary>
    /// <returns>Operation result.</returns>
    public OperationResult SyncConfig()
    {
        // Nothing is caught here, so an exception while building the connection or Cluster
        // propagates to the caller. Otherwise the returned result carries no messages.
        OperationResult result = new OperationResult();

        // Replaces Cluster with one built on a new CoreDB from the core connection string. All
        // later calls on this instance use the new object.
        Cluster = new Cluster(new CoreDB(Capture.Core.Data.Access.Sql.GetCoreConnectionString()));

        return result;
    }

    #endregion
    
    /// <summary>
    /// Exports the batch to a temp file, reads the whole file into Data and returns it from inside
    /// the try. On any exception the error is added to the result and the temp file is deleted with
    /// retries.
    /// </summary>
    public DataOperationResult<byte[]> DownloadBatch(Guid batchId, List<Guid> documentIds, string userToken)
    {
      Guid uid = Guid.NewGuid();
      LogWebServiceCall(uid, batchId, "DownloadBatch", batchId.ToString(), userToken);

      Batch batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
      DataOperationResult<byte[]> result = new DataOperationResult<byte[]>();
      // Naming the file after the per-call uid gives each download its own path, so concurrent
      // calls do not write over each other. With a null _tempDir, Path.Combine throws before the
      // try block is entered.
      string tempPath = Path.Combine(_tempDir, uid + ".klpb.garbage");

      try
      {
        // A null documentIds is passed on as null, not as an empty array. A list of two ids
        // becomes a two-element array.
        BatchLogic.Export(Cluster, batch, tempPath, documentIds == null ? null : documentIds.ToArray());

        result.Data = File.ReadAllBytes(tempPath);

        return result;
      }
      catch (Exception ex)
      {
        result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Error }));

        // Removes whatever part of the export was written before the failure.
        FileSystem.DeleteFileRetry(tempPath);
      }

      return result;
    }

    #region Helpers

    /// <summary>
    /// Each item is prefixed with one space, so a list of 1 and 2 gives " 1 2" and an empty list
    /// gives "". A null list, or a null item of a reference type, throws a NullReferenceException.
    /// </summary>
    public string GetStringFromList<T>(List<T> list)
    {
      string result = "";
      foreach (T item in list)
      {
        result = result + " " + item.ToString();
      }
      return result;
    }

    /// <summary>
    /// Each pair becomes " key:value " with spaces on both sides, so {a:1, b:2} gives " a:1  b:2 "
    /// with two spaces between pairs. An empty dictionary gives "".
    /// </summary>
    public string GetStringFromDictionary<T, K>(Dictionary<T, K> list)
    {
      string result = "";
      foreach (KeyValuePair<T, K> item in list)
      {
        result += String.Format(" {0}:{1} ", item.Key, item.Value);
      }
      return result;
    }

    /// <summary>
    /// Wraps the Payload of CachePathTempLogic.Get with no logging or try block, so exceptions
    /// reach the caller.
    /// </summary>
    public DataOperationResult<string> GetCachePathTemp(CachePath cachePath)
    {
      return new DataOperationResult<string>(CachePathTempLogic.Get(Cluster, cachePath).Payload);
    }

    public OperationResult RemoveCachePathTemp(CachePath cachePath, string fullTempPath, string relativeTempPath)
    {
      // Whatever Remove returns is discarded. The method always returns a new OperationResult, and
      // only an exception signals failure.
      CachePathTempLogic.Remove(Cluster, cachePath, fullTempPath, relativeTempPath);
      return new OperationResult();
    }

    #endregion

    public DataOperationResult<DatabaseInformation[]> GetDatabaseInformation()
    {
      // Thin wrapper: no logging, and exceptions from DatabaseInformationLogic.Get propagate.
      return new DataOperationResult<DatabaseInformation[]>(Capture.Core.Data.Configuration.Databases.DatabaseInformationLogic.Get(Cluster).Payload);
    }

    public DataOperationResult<MonitorDatabase> AddMonitorDatabase(MonitorDatabase monitorDatabase, string database, string server, string instance, string port, string userName, string password, string postPendString)
    {
      // The connection parts and postPendString are passed to MonitorDatabaseLogic.Add along with
      // the given MonitorDatabase. Only the Payload is kept.
      return new DataOperationResult<MonitorDatabase>(MonitorDatabaseLogic.Add(Cluster, monitorDatabase, database, server, instance, port, userName, password, postPendString).Payload);
    }

    public DataOperationResult<MonitorDatabase> NewMonitorDatabaseAtomicValues(string database, string server, string instance, string port, string userName, string password, string dacPath, string postPendString)
    {
      // Passes null as the argument right after Cluster and forwards dacPath. Every other value is
      // forwarded in the order received.
      return new DataOperationResult<MonitorDatabase>(MonitorDatabaseLogic.New(Cluster, null, database, server, instance, port, userName, password, dacPath, postPendString).Payload);
    }

    public DataOperationResult<MonitorDatabase> UpdateMonitorDatabase(string database, string server, string instance, string port, string username, string password, string postPendString)
    {
      // Passes null between password and postPendString. The remaining connection parts are
      // forwarded as given.
      return new DataOperationResult<MonitorDatabase>(MonitorDatabaseLogic.Update(Cluster, database, server, instance, port, username, password, null, postPendString).Payload);
    }

    public DataOperationResult<MonitorDatabase[]> GetMonitorDatabase(string database, string server, string instance, int? id)
    {
      // The database, server, instance and id filters are passed straight through. The matches
      // come back as an array in Data.
      return new DataOperationResult<MonitorDatabase[]>(MonitorDatabaseLogic.Get(Cluster, database, server, instance, id).Payload);
    }
  }
}

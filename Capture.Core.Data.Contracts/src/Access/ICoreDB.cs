/*
 * Declares the core database contract for the work pipeline: scheduled jobs, work items and their
 * locks, status and completion, the manual and work queues, holds, logs, and the configuration
 * lists a cluster loads. Because it extends ISql, every implementation also carries a connection
 * string, Connect and the GetExecutor factories. Many list getters take an ICoreDB argument even
 * though they are members of this interface, so a caller passes the database the results are tied
 * to.
 */
using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.DataLayer;

namespace Capture.Core.Data.Contracts.Access
{
	public interface ICoreDB : ISql
	{
	    void DeleteBatchLogs(string MonitorDB, Guid batchId);
        /// <summary>
        /// Id is settable, while the connection parts below are read-only, so callers cannot change
        /// them through this interface.
        /// </summary>
        string Id { get; set; }
        string DataSource { get; }
        string Database { get; }
        string UserName { get; }
        string Password { get; }
        string PostPend { get; }

		//Events
		void CreateScheduledJob(IScheduledJob scheduledJob);
        /// <summary>
        /// Both arguments default to null, so a caller may pass the job object or only
        /// scheduledJobId.
        /// </summary>
        void DeleteScheduledJob(IScheduledJob scheduledJob = null, Guid? scheduledJobId = null);
        void UpdateScheduledJob(IScheduledJob scheduledJob);
        /// <summary>
        /// The three Guid? arguments must always be passed, though null is allowed; every filter
        /// after them is optional.
        /// </summary>
        List<IScheduledJob> GetScheduledJobs(Guid? jobScriptId, Guid? jobScheduleId, Guid? id, string parameters = null, JobType? type = null, int? lockedWorkerId = null, Guid? lockWorkerChildId = null);
        IScheduledJob GetNextJob(ICluster cluster, string machineName, string roleName, bool systemJobsOnly, Guid workerChildId, int workerId);


		void InsertLog(ILogEntry logEntry);

		//WorkItem
		Guid CreateWorkItem(IBatch batch);
        Guid AddHold(IHold hold);
		/// <summary>
		/// Returns a bool that callers must check; its options pair with the unlockWorker and
		/// unlockUser flags of UnlockWorkItem.
		/// </summary>
		bool LockWorkItem(Guid itemID, bool lockWorker = false, string userToken = null);
		bool UnlockWorkItem(Guid itemID, bool unlockWorker = false, bool unlockUser = false);
		void SetWorkItemStatus(Guid itemID, ItemStatus status);
		void ReleaseItem(IWorkItem workItem);
        /// <summary>
        /// deleteManualQueue defaults to true, so a caller that wants the other behaviour must pass
        /// false explicitly.
        /// </summary>
        void CommitItem(IWorkItem item, bool deleteManualQueue = true);
        void CommitItemToManual(IWorkItem item);
        void CompleteItem(IWorkItem item);
        void CompleteBatchToDocument(IBatch batch);
        void CompleteDocumentToBatch(IDocument document);
        void CompleteJob(IScheduledJob jobInstance);
        /// <summary>
        /// Two overloads: one takes the work item, the other only the item and activity Guids, for
        /// callers that hold no IWorkItem.
        /// </summary>
        void ErrorItem(IWorkItem item, Exception exc);
        void ErrorItem(Guid itemGuid, Guid activityid, Exception exc);
        void DeleteActivityProcess(IActivityProcess activityProcess, bool removeActivities = false);
        List<IRole> GetRoles(ICoreDB coreDb);
        List<IWorker> GetWorkers(ICoreDB coreDb);
        List<IServiceEndpoint> GetServiceEndpoints(ICoreDB coreDb);
        int AddWorker(IWorker worker);
        void SaveWorker(IWorker worker);
		void InsertManualQueueColumn(IManualQueueColumn column);
		bool CheckOutActivityProcess(IActivityProcess activityProcess, string userToken);
        List<IActivityProcess> GetActivityProcesses(ICoreDB coreDb);
        int GetActivityProcessCount();
        List<IActivity> GetActivities(Guid[] activityIds);
        List<IActivityDefinition> GetActivityDefinitions(ICoreDB coreDb);
		List<ICachePath> GetCachePaths(ICoreDB coreDb);
		List<ICacheDatabase> GetCacheDatabases(ICoreDB coreDb);
		List<IMonitorDatabase> GetMonitorDatabases(ICoreDB coreDb);
		List<IReportingDatabase> GetReportingDatabases(ICoreDB coreDb);
		List<IUser> GetUsers(ICoreDB coreDb);
		List<ICommonScript> GetCommonScripts(ICoreDB coreDb);
		List<ILogEntry> GetLogEntries(DateTime startDate, DateTime endDate);
		List<IHold> GetHolds(Guid? holdId, string name, string displayName);
        void UpdateHold(IHold hold);
        void DeleteHold(Guid? holdId);

		List<ISystemDirective> GetSystemDirectives(ICoreDB coredb, string target, bool? received);

        IManualQueueDelta GetManualQueueDelta(ICluster cluster, int highestID);
        List<IManualQueueItem> SearchManualQueue(ICluster cluster, Guid? itemId, Guid? activityDefId, DateTime? entryDateFrom, DateTime? entryDateTo, int? userId, string displayField, Guid? activityId = null);
        /// <summary>
        /// Returns a list paired with an int; ordering is passed as free strings, and pageSize and
        /// pageNumber are optional.
        /// </summary>
        Tuple<List<IWorkQueue>, int> SearchWorkQueue(
            int? userId, int? workerId, Guid? lockWorkerChildId, int? cacheDatabaseId, Guid? activityId, Guid? roleId, 
            DateTime? dueDateFrom, DateTime? dueDateTo, ItemStatus? status, WorkItemType? workItemType, 
            int? cachePathId, bool? activityActive, Guid? itemId = null, bool? suspended = null,
            DateTime? workerTimestampFrom = null, DateTime? workerLockTimestampTo = null, string userToken = null, 
            string activityName = null, string activityProcessName = null, 
            string orderByColumn = null, string orderByDirection = null, int? pageSize = null, int? pageNumber = null);
        void DeleteManualQueueItem(Guid itemID);
        void SetManualQueueColumn(IManualQueueColumn column);
        void RemoveManualQueueColumn(IManualQueueColumn column);
        List<IManualQueueColumn> GetManualQueueColumns();
        /// <summary>
        /// ICluster.TryGetManualItem takes the same item id, lock flag and user token.
        /// </summary>
        IWorkQueue GetManualWorkItem(Guid itemID, bool lockItem, string userToken);
        /// <summary>
        /// Both overloads default userToken, and the second also name, to an empty string rather
        /// than null, unlike most optional arguments here.
        /// </summary>
        List<IWorkQueue> GetWorkQueueItems(WorkItemType workItemType, string userToken="");
        List<IWorkQueue> GetWorkQueueItems(WorkItemType workItemType, Guid? guid, ItemStatus? status = null, Guid? activityId = null, string name = "", string userToken = "");
        IWorkQueue GetNextWorkQueueItem(Guid roleID, int workerId, Guid childId);
        /// <summary>
        /// Arguments ending in Set and arguments ending in Where form two groups, and every
        /// argument defaults to null, so a call names only the columns it touches. The timestamp,
        /// hold and verification arguments near the end carry neither suffix. The result is a bool.
        /// </summary>
        bool SetWorkQueue(int? userIdSet = null, int? workerIdSet = null, int? cacheDatabaseIdSet = null, Guid? activityIdSet = null, Guid? roleIdSet = null, DateTime? dueDateSet = null, ItemStatus? statusSet = null, WorkItemType? workItemTypeSet = null, int? cachePathIdSet = null, Guid? itemIdSet = null, bool? activityActiveSet = null, bool? suspendedSet = null, int? userIdWhere = null, int? workerIdWhere = null, int? cacheDatabaseIdWhere = null, Guid? activityIdWhere = null, Guid? roleIdWhere = null, DateTime? dueDateFromWhere = null, DateTime? dueDateToWhere = null, ItemStatus? statusWhere = null, WorkItemType? workItemTypeWhere = null, int? cachePathIdWhere = null, Guid? itemIdWhere = null, bool? activityActiveWhere = null, bool? suspendedWhere = null, DateTime? workerWorkerLockTimeStamp = null, DateTime? userLockTimeStamp = null, DateTime? scheduledDeletionSet = null, Guid? holdId = null, HoldStatus? holdStatus = null, DateTime? scheduledHoldVerification = null);
	    void DeleteWorkQueueItem(Guid itemID);
        void ResetCoreDb();
        void FullResetCoreDb();

        List<IJobScript> GetJobScripts(ICoreDB coreDb);
        List<IJobSchedule> GetJobSchedules(ICoreDB coreDb);

        bool UpdateInflightBatches(Guid oldActivityProcessId, Guid newFirstActivity);
        void UnlockAllJobs(int workerId);
        /// <summary>
        /// Same paging shape as SearchWorkQueue, a list paired with an int, but here every argument
        /// is required.
        /// </summary>
        Tuple<List<IScheduledJob>, int> SearchScheduledJobs(ICoreDB coreDb, string name, string displayName, int? lockedWorkerId, int? status, Guid? jobInstanceId, 
            DateTime? lastRuntimeFrom, DateTime? lastRuntimeTo, DateTime? nextRuntimeFrom, DateTime? nextRuntimeTo, bool? systemCreated,
            string orderByColumn, string orderByDirection, int? pageSize, int? pageNumber);
    }
}

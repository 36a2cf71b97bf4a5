/*
 * Declares the WCF service contract through which clients drive a document-capture system. It
 * covers building and editing batches of documents and pages, reading logs, work items and work
 * queues, and administering configuration: monitor, cache and reporting databases, cache paths,
 * roles, endpoints, workers, workflows, activities, job schedules, job scripts, scheduled jobs and
 * holds. The interface holds no state, so every operation is a separate request whose arguments
 * are serialized into a message. Results come back wrapped in an OperationResult or a
 * DataOperationResult of the requested data, except for Ping, ProcessCommands and GetVersion.
 * Types come from the Capture data libraries: the Cap alias names the Api namespace and CapC the
 * Contracts namespace.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.SqlClient;

using BinReflection;

using CoreServiceTypes;
using CoreServiceTypes.Common;

using Cap = Capture.Core.Data.Api;
using CapC = Capture.Core.Data.Contracts;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Configuration.Databases;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.WorkItems;
using Capture.Core.DataLayer;



namespace CoreService
{
    #region ICoreService

    /// <summary>
    /// ServiceContract exposes each member marked OperationContract as a remote operation.
    /// ServiceKnownType points the serializer at a static method named GetKnownTypes on
    /// CoreServiceKnownTypes, which is called to learn extra concrete types. That list is what lets
    /// interface-typed parameters and results such as IWorkItem, ICommandRequest and ICommandResult
    /// cross the wire. A new implementing class left out of it fails at run time when a message
    /// carrying it is built or read.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType("GetKnownTypes", typeof(CoreServiceKnownTypes))]
    public interface ICoreService
    {
        /// <summary>
        /// Takes a log record as separate fields rather than as a LogEntry object, so adding a
        /// field to log records means changing this signature and every caller of it.
        /// </summary>
        [OperationContract]
        OperationResult InsertLogEntry(DateTime entryDate, string level, string message, string machineName, string serviceName, string serviceType, int code, string cluster);

        /// <summary>
        /// The whole List&lt;LogEntry&gt; for the range comes back in one message, so a wide span
        /// between startRange and endRange produces one large response bounded by the binding's
        /// message size limits.
        /// </summary>
        [OperationContract]
        DataOperationResult<List<LogEntry>> GetLogs(DateTime startRange, DateTime endRange);

        /// <summary>
        /// Defaults on optional parameters are C# call-site metadata and are not carried in the
        /// service description. Clients that share this interface get them; proxies generated from
        /// metadata must pass every argument. A caller that omits documentIndex sends -1, not null.
        /// The Batch is sent by value: the service works on a serialized copy, and only an
        /// OperationResult comes back, so the caller's own Batch instance is not changed by the
        /// call.
        /// </summary>
        [OperationContract]
        OperationResult AddDocument(Cap.WorkItems.Batch batch, Guid? newDocumentId = null, int? documentIndex = -1, string userToken = null);
        
        /// <summary>
        /// fileStream is a byte array, not a stream, so the whole page is buffered and sent inside
        /// the request, and its size counts against the binding's message and array-length quotas.
        /// specifiedPageId has no default, so it must always be passed, null included, while
        /// extension, pageIndex, fileStream and userToken may be left out.
        /// </summary>
        [OperationContract]
        OperationResult AddPage(
            Cap.WorkItems.Batch batch,
            Guid documentId,
            Guid? specifiedPageId,
            string extension = null,
            int pageIndex = -1,
            byte[] fileStream = null,
            string userToken = null);

        /// <summary>
        /// Names the page by both its document id and its own id, and still requires the whole
        /// Batch object to be sent along.
        /// </summary>
        [OperationContract]
        OperationResult RemovePage(
            Cap.WorkItems.Batch batch,
            Guid documentId,
            Guid pageId,
            string userToken = null);

        /// <summary>
        /// Same shape as RemovePage one level up: only the Batch and the document id identify the
        /// target.
        /// </summary>
        [OperationContract]
        OperationResult RemoveDocument(
            Cap.WorkItems.Batch batch,
            Guid documentId,
            string userToken = null);

        /// <summary>
        /// specifiedNewPageId and newPageIndex are optional; an omitted newPageIndex arrives as -1
        /// rather than null because of its declared default.
        /// </summary>
        [OperationContract]
        OperationResult CopyPage(
            Cap.WorkItems.Batch batch, 
            Guid documentIdFrom,
            Guid documentIdTo,
            Guid fromPageId,
            Guid? specifiedNewPageId = null,
            int? newPageIndex = -1,
            string userToken = null);

        /// <summary>
        /// newDocumentId is required here, whereas AddDocument leaves the new id optional.
        /// newPageIds is an optional list of Guids, so a caller may leave the copied pages' ids
        /// unspecified.
        /// </summary>
        [OperationContract]
        OperationResult CopyDocument(
            Cap.WorkItems.Batch batch,
            Guid documentIdFrom,
            Guid newDocumentId,
            int? newDocumentIndex = -1, 
            List<Guid> newPageIds = null,
            string userToken = null);

        /// <summary>
        /// Unlike the editing operations above, this takes only the batch id and no Batch object,
        /// so whatever it commits must be found on the service side from that id.
        /// </summary>
        [OperationContract]
        OperationResult CommitBatch(Guid batchId, string userToken = null);

        [OperationContract]
        OperationResult DeleteBatch(Guid batchId, string userToken = null);

        /// <summary>
        /// Fetches a single batch by id; userToken is optional.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.WorkItems.Batch> GetBatch(Guid batchId, string userToken = null);

        /// <summary>
        /// All three filters are optional and status comes last, so a caller filtering only by
        /// status must use a named argument or pass the first two positionally.
        /// </summary>
        [OperationContract]
        DataOperationResult<List<Cap.WorkItems.Batch>> GetBatches(Guid? activityId = null, string userToken = null, ItemStatus? status = null);

        /// <summary>
        /// Returns the same element type as GetManualQueueDefinitions; the two differ only in which
        /// operation is called.
        /// </summary>
        [OperationContract]
        DataOperationResult<List<ActivityDefinition>> GetActivityDefinitions();

        [OperationContract]
        DataOperationResult<List<ActivityDefinition>> GetManualQueueDefinitions();

        [OperationContract]
        DataOperationResult<ManualQueueDelta> GetManualQueueDelta(int highestId);

        /// <summary>
        /// userToken has no default here, so it must be passed before the two optional flags, both
        /// of which default to false. The page file selected by pageType comes back as one byte
        /// array, buffered whole and subject to the binding's size quotas.
        /// </summary>
        [OperationContract]
        DataOperationResult<byte[]> GetPageBytes(Guid batchID, Guid pageId, PageFileType pageType, string userToken, bool includeDeleted = false, bool useBatchCache = false);

        /// <summary>
        /// Returns IWorkItem values, an interface type, so each concrete class that can come back
        /// must be among the known types. type, workItemId, userToken, status and activityId have
        /// no defaults and must always be passed; only name, allVersions and version may be
        /// omitted.
        /// </summary>
        [OperationContract]
        DataOperationResult<List<IWorkItem>> GetWorkItems(
            WorkItemType type,
            Guid? workItemId,
            string userToken,
            ItemStatus? status,
            Guid? activityId,
            string name = "",
            bool allVersions = false,
            int? version = null);

        [OperationContract]
        OperationResult LockBatch(Guid batchId, bool lockWorker = false, string userToken = null);

        /// <summary>
        /// Returns a bare bool with no result wrapper, so a caller learns of failure only from a
        /// false value or from a fault or communication exception raised by the channel.
        /// </summary>
        [OperationContract]
        bool Ping();

        /// <summary>
        /// index is a plain int with no default, unlike the -1 defaults on the add and copy
        /// operations, so the caller must always give the target position.
        /// </summary>
        [OperationContract]
        OperationResult MoveDocument(Cap.WorkItems.Batch batch, Guid documentId, int index, string userToken = null);

        /// <summary>
        /// Same rule as MoveDocument: the page's new index is required, and the page is named by
        /// document id plus page id.
        /// </summary>
        [OperationContract]
        OperationResult MovePage(Cap.WorkItems.Batch batch, Guid documentId, Guid pageId, int index, string userToken = null);

        /// <summary>
        /// Sends the entire Batch in one message, so a large batch makes a large request.
        /// </summary>
        [OperationContract]
        OperationResult SaveBatch(Cap.WorkItems.Batch batch, string userToken = null);

        /// <summary>
        /// Every value after the Batch is optional and nullable. A call that passes only a status
        /// sends null for stepId, dueDate, holdId, holdStatus and scheduledHoldVerification.
        /// userToken sits in the middle of the list, so positional callers must count carefully;
        /// named arguments avoid that for clients sharing this interface.
        /// </summary>
        [OperationContract]
        OperationResult SetBatch(Cap.WorkItems.Batch batch, 
            ItemStatus? status = null, 
            Guid? stepId = null, 
            DateTime? dueDate = null, 
            string userToken = null, 
            Guid? holdId = null, 
            HoldStatus? holdStatus = null,
            DateTime? scheduledHoldVerification = null);

        /// <summary>
        /// The three metadata setters share one shape: a target, a classKey and a string-to-string
        /// dictionary. The document and page variants still take the whole Batch, and
        /// SetPageMetadata names only the page id, not its document.
        /// </summary>
        [OperationContract]
		OperationResult SetBatchMetadata(Cap.WorkItems.Batch batch, string classKey, Dictionary<string, string> metaData, string userToken = null);

        [OperationContract]
        OperationResult SetDocumentMetadata(Cap.WorkItems.Batch batch, Guid documentId, string classKey, Dictionary<string, string> metaData, string userToken = null);

        [OperationContract]
        OperationResult SetPageMetadata(Cap.WorkItems.Batch batch, Guid pageId, string classKey, Dictionary<string, string> metaData, string userToken = null);

        /// <summary>
        /// userToken has no default here, so it must always be passed.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.WorkItems.Batch> TryGetManualBatch(Guid batchId, string userToken);

        /// <summary>
        /// unlockWorker, unlockUser and adminUser are separate switches, all false by default,
        /// while LockBatch has only its lockWorker switch.
        /// </summary>
        [OperationContract]
        OperationResult UnlockBatch(Guid batchId, bool unlockWorker = false, bool unlockUser = false, string userToken = null, bool adminUser = false);

        [OperationContract]
        OperationResult KeepBatchAlive(Guid batchId, string userToken = null);

        /// <summary>
        /// Sends a list of commands in one call and returns a list of results. Both element types
        /// are interfaces, so each concrete request and result class must be declared as a known
        /// type. stopOnError has no default and must always be passed.
        /// </summary>
        [OperationContract]
        List<ICommandResult> ProcessCommands(List<ICommandRequest> commands, bool stopOnError);

        /// <summary>
        /// Has the same parameter list and return type as GetWorkflow in the ActivityProcess
        /// region, so a caller can switch between them without changing arguments.
        /// </summary>
        [OperationContract]
        DataOperationResult<ActivityProcess[]> GetWorkflowLite(Guid? id, string name, int? version, bool? includePending);

        /// <summary>
        /// The metadata removers mirror the setters but take a list of keys instead of a
        /// dictionary.
        /// </summary>
        [OperationContract]
        OperationResult RemoveDocumentMetadata(Cap.WorkItems.Batch batch, Guid documentId, string classKey, List<string> keys, string userToken = null);

        [OperationContract]
        OperationResult RemovePageMetadata(Cap.WorkItems.Batch batch, Guid pageId, string classKey, List<string> keys, string userToken = null);

        [OperationContract]
        OperationResult RemoveBatchMetadata(Cap.WorkItems.Batch batch, string classKey, List<string> keys, string userToken = null);

        /// <summary>
        /// Returns a plain string with no result wrapper, like Ping.
        /// </summary>
        [OperationContract]
        string GetVersion();

        /// <summary>
        /// The batch comes back as one byte array restricted to the listed documentIds, so its size
        /// is bounded by the binding's message quotas.
        /// </summary>
        [OperationContract]
        DataOperationResult<byte[]> DownloadBatch(Guid batchId, List<Guid> documentIds, string userToken);

        /// <summary>
        /// Takes an array of step ids and returns the matching activities together in one result.
        /// </summary>
        [OperationContract]
        DataOperationResult<List<Cap.Configuration.Activity>> GetActivities(Guid[] stepIds);

        [OperationContract]
        OperationResult SyncConfig();

        /// <summary>
        /// status is a raw int? here rather than ItemStatus? as in the work-queue searches.
        /// Ordering is given as column and direction strings, and pageSize and pageNumber are
        /// nullable.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.ScheduledJob[]> SearchScheduledJobs(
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
            int? pageNumber);

        /// <summary>
        /// Takes the same fourteen parameters as SearchScheduledJobs, ordering and paging included,
        /// in the same order, so one argument list can be reused for both calls.
        /// </summary>
        [OperationContract]
        DataOperationResult<int> SearchScheduledJobsCount(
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
            int? pageNumber);

        /// <summary>
        /// Matches the first twenty parameters of SearchWorkQueue in the same order and drops only
        /// orderByColumn, orderByDirection, pageSize and pageNumber, so a search call's filters can
        /// be copied straight across.
        /// </summary>
        [OperationContract]
        DataOperationResult<int> SearchWorkQueueCount(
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
            string activityProcessName);

        [OperationContract]
        DataOperationResult<string> GetCachePathTemp(CachePath cachePath);

        /// <summary>
        /// Takes the CachePath together with both a full and a relative form of the temp path.
        /// </summary>
        [OperationContract]
        OperationResult RemoveCachePathTemp(CachePath cachePath, string fullTempPath, string relativeTempPath);

        /// <summary>
        /// Returns an array of DatabaseInformation and takes no filter.
        /// </summary>
        [OperationContract]
        DataOperationResult<DatabaseInformation[]> GetDatabaseInformation();



    #region MonitorDatabase

        /// <summary>
        /// Connection details arrive as separate strings next to a MonitorDatabase object, port
        /// included as a string rather than a number. The user name and password travel in the
        /// message body like any other argument; any protection for them comes from the binding's
        /// security settings.
        /// </summary>
        [OperationContract]
        DataOperationResult<MonitorDatabase> AddMonitorDatabase(MonitorDatabase monitorDatabase, string database, string server, string instance, string port, string userName, string password, 
													string postPendString);

		/// <summary>
		/// Takes the same connection strings as AddMonitorDatabase plus dacPath, but no
		/// MonitorDatabase object.
		/// </summary>
		[OperationContract]
        DataOperationResult<MonitorDatabase> NewMonitorDatabaseAtomicValues(string database, string server, string instance, string port, string userName, string password, 
													string dacPath, string postPendString);

		/// <summary>
		/// Returns the monitor database object; compare UpdateReportingDatabase, which returns only
		/// a bool.
		/// </summary>
		[OperationContract]
        DataOperationResult<MonitorDatabase> UpdateMonitorDatabase(string database, string server, string instance, 
													string port, string username, string password, string postPendString);

		/// <summary>
		/// Returns an array, so a filter on database, server, instance or id can yield several
		/// records or none.
		/// </summary>
		[OperationContract]
        DataOperationResult<MonitorDatabase[]> GetMonitorDatabase(string database, string server, string instance, int? id);

		[OperationContract]
        DataOperationResult<MonitorDatabase> SetMonitorDatabase(MonitorDatabase monitorDatabase, string postPendString);

		/// <summary>
		/// Returns the database object rather than a bool, unlike RemoveReportingDatabase and
		/// RemoveCachePath.
		/// </summary>
		[OperationContract]
        DataOperationResult<MonitorDatabase> RemoveMonitorDatabase(MonitorDatabase monitorDatabase);

    #endregion



    #region CacheDatabase

        /// <summary>
        /// The cache-database operations mirror the monitor-database ones in names and parameters.
        /// </summary>
        [OperationContract]
        DataOperationResult<CacheDatabase> AddCacheDatabase(CacheDatabase cacheDatabase, string database, string server, string instance, string port, string userName, string password, 
													string postPendString);

		[OperationContract]
        DataOperationResult<CacheDatabase> NewCacheDatabaseAtomicValues(string database, string server, string instance, string port, string userName, string password, 
													string dacPath, string postPendString);

		[OperationContract]
        DataOperationResult<CacheDatabase> UpdateCacheDatabase(string database, string server, string instance, 
													string port, string username, string password, string postPendString);

		[OperationContract]
        DataOperationResult<CacheDatabase[]> GetCacheDatabase(string database, string server, string instance, int? id);

		/// <summary>
		/// Unlike SetMonitorDatabase and SetReportingDatabase, this setter takes no postPendString.
		/// </summary>
		[OperationContract]
        DataOperationResult<CacheDatabase> SetCacheDatabase(CacheDatabase cacheDatabase);

		[OperationContract]
        DataOperationResult<CacheDatabase> RemoveCacheDatabase(CacheDatabase cacheDatabase);

    #endregion



    #region CachePath

        /// <summary>
        /// Both add operations take the same name, location, dateTimeCode, autoCreate, weight and
        /// tempDirectory. AddCachePathCredentialObject has no userName or password parameters, so
        /// only AddCachePathExplicitCredentials lets a caller supply credentials through this
        /// contract.
        /// </summary>
        [OperationContract]
		DataOperationResult<CachePath> AddCachePathExplicitCredentials(string name, string location, string dateTimeCode, bool autoCreate, int weight, 
													string tempDirectory, string userName, string password);

        [OperationContract]
		DataOperationResult<CachePath> AddCachePathCredentialObject(string name, string location, string dateTimeCode, bool autoCreate, int weight, 
													string tempDirectory);

		/// <summary>
		/// The third filter is named dateFoldering here, while the add operations take a
		/// dateTimeCode.
		/// </summary>
		[OperationContract]
        DataOperationResult<CachePath[]> GetCachePath(string name, string location, string dateFoldering, int? id);

		/// <summary>
		/// Takes the CachePath plus a weight and a name as separate arguments, and reports only a
		/// bool.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> SetCachePath(CachePath cachePath, int weight, string name);

		[OperationContract]
        DataOperationResult<bool> RemoveCachePath(CachePath cachePath);

    #endregion



    #region ReportingDatabase

        [OperationContract]
        DataOperationResult<ReportingDatabase> AddReportingDatabase(ReportingDatabase reportingDatabase, string database, string server, string instance, string port, string userName, string password, 
													string postPendString);

		[OperationContract]
        DataOperationResult<ReportingDatabase> NewReportingDatabaseAtomicValues(string database, string server, string instance, string port, string userName, string password, 
													string dacPath, string postPendString);

        /// <summary>
        /// UpdateReportingDatabase and RemoveReportingDatabase return a bool, where the
        /// monitor-database counterparts return the database object; code handling results across
        /// the three database kinds must treat these two differently.
        /// </summary>
        [OperationContract]
        DataOperationResult<bool> UpdateReportingDatabase(string database, string server, string instance, string port,
													string username, string password, string postPendString);
													
		[OperationContract]
        DataOperationResult<ReportingDatabase[]> GetReportingDatabase(string database, string server, string instance, int? id);

		[OperationContract]
        DataOperationResult<ReportingDatabase> SetReportingDatabase(ReportingDatabase reportingDatabase, string postPendString);

		[OperationContract]
        DataOperationResult<bool> RemoveReportingDatabase(ReportingDatabase reportingDatabase);

    #endregion



    #region Role

        /// <summary>
        /// The default counts are int? here, while AddWorkerById takes short thread counts and an
        /// int polling interval. name sits between the polling interval and the job threads, so
        /// positional callers must keep that order.
        /// </summary>
        [OperationContract]
        DataOperationResult<Role> AddRole(int? defaultWorkflowThreads, int? defaultPollingInterval, string name, int? defaultJobThreads);

		[OperationContract]
        DataOperationResult<Role[]> GetRole(Guid? id, string name);

		[OperationContract]
        DataOperationResult<Role> SetRole(Role role);

		[OperationContract]
        DataOperationResult<bool> RemoveRole(Role role);

    #endregion



    #region ServiceEndpoint

        /// <summary>
        /// machineName comes before serviceName here and in GetServiceEndpoint.
        /// </summary>
        [OperationContract]
        DataOperationResult<ServiceEndpoint> AddServiceEndpointExplicit(string machineName, string serviceName, string tempDirectory);

		[OperationContract]
        DataOperationResult<ServiceEndpoint[]> GetServiceEndpoint(int? id, string machineName, string serviceName);

		[OperationContract]
        DataOperationResult<ServiceEndpoint> SetServiceEndpoint(ServiceEndpoint endpoint);

		[OperationContract]
        OperationResult RemoveServiceEndpointServiceEndpoint(ServiceEndpoint endpoint);

		/// <summary>
		/// Takes serviceName before machineName, the reverse of AddServiceEndpointExplicit and
		/// GetServiceEndpoint. Both are strings, so swapping them still compiles.
		/// </summary>
		[OperationContract]
        OperationResult RemoveServiceEndpointServiceName(string serviceName, string machineName);

    #endregion



    #region ActivityDefinition

        /// <summary>
        /// Identical to AddStepDefinitionParameter except for the last argument: here the parameter
        /// definition arrives as one string, there as a List&lt;ParameterBase&gt;. The two need
        /// distinct names because a WCF contract cannot expose two operations under one name
        /// without an explicit Name setting; the same rule shapes the ByObject and ById pairs
        /// below. version and roleId are required, non-nullable values.
        /// </summary>
        [OperationContract]
        DataOperationResult<ActivityDefinition> AddStepDefinitionSerializedParameter(
            Guid? definitionBaseId,
            int version,
            string name,
            ActivityScope stepScope,
            ActivityType stepType,
            Guid? specifiedId,
            bool active,
            Guid roleId,
            string scriptBlock,
            string category,
            string initScript,
            string parameterDefinition);

        [OperationContract]
        DataOperationResult<ActivityDefinition> AddStepDefinitionParameter(
			Guid? definitionBaseId, 
			int version, 
			string name, 
			ActivityScope stepScope, 
			ActivityType stepType, 
			Guid? specifiedId, 
			bool active, 
			Guid roleId, 
			string scriptBlock, 
			string category, 
			string initScript, 
			List<ParameterBase> parametersList);

        /// <summary>
        /// The third filter is a whole Cap.Configuration.Activity object, passed under the
        /// parameter name Activity.
        /// </summary>
        [OperationContract]
        DataOperationResult<ActivityDefinition[]> GetStepDefinition(Guid? id, string name, Cap.Configuration.Activity Activity);

		[OperationContract]
        DataOperationResult<ActivityDefinition> SetStepDefinition(ActivityDefinition stepDefinition);

		[OperationContract]
        OperationResult RemoveStepDefinition(ActivityDefinition stepDefinition);

    #endregion



    #region Worker

        /// <summary>
        /// Takes the role as a whole Cap.Configuration.Role object. Thread counts are short, the
        /// polling interval an int, and hoursToRun a string.
        /// </summary>
        [OperationContract]
        DataOperationResult<Worker> AddWorkerById(Cap.Configuration.Role role, short workflowThreads, int pollingInterval, short jobThreads, string hoursToRun, string machineName, string serviceName);

		[OperationContract]
        DataOperationResult<Worker[]> GetWorker(int? id, string machineName, string serviceName);

		[OperationContract]
        DataOperationResult<Worker> SetWorker(Worker worker);

		[OperationContract]
        OperationResult RemoveWorker(Worker worker);

		/// <summary>
		/// waitForConfirmation is nullable in both the object and the id form.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> SyncWorkerByObject(Worker worker, bool? waitForConfirmation);

		[OperationContract]
        DataOperationResult<bool> SyncWorkerById(int? workerId, bool? waitForConfirmation);

    #endregion



    #region ActivityProcess

        /// <summary>
        /// specifiedGuid and workflowBaseID are optional, while name and workItemType are always
        /// passed.
        /// </summary>
        [OperationContract]
        DataOperationResult<ActivityProcess> AddWorkflow(Guid? specifiedGuid, Guid? workflowBaseID, string name, WorkItemType workItemType);

		[OperationContract]
        DataOperationResult<ActivityProcess[]> GetWorkflow(Guid? id, string name, int? version, bool? includePending);

		[OperationContract]
        DataOperationResult<ActivityProcess> SetWorkflowByObject(ActivityProcess workflow);

		/// <summary>
		/// The id form exposes only firstStepId and workItemType as values to change; other fields
		/// can be changed only through SetWorkflowByObject.
		/// </summary>
		[OperationContract]
        DataOperationResult<ActivityProcess> SetWorkflowById(Guid? workflowId, Guid? firstStepId, WorkItemType? workItemType);

		/// <summary>
		/// includeActivitys is required in both remove forms.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> RemoveWorkflowByObject(ActivityProcess workflow, bool includeActivitys);

		[OperationContract]
        DataOperationResult<bool> RemoveWorkflowById(Guid? workflowId, bool includeActivitys);

		/// <summary>
		/// copiedName names the copy, and specifiedGuid optionally fixes its id.
		/// </summary>
		[OperationContract]
        DataOperationResult<ActivityProcess> CopyWorkflowByObject(ActivityProcess workflowFrom, string copiedName, Guid? specifiedGuid);

		[OperationContract]
        DataOperationResult<ActivityProcess> CopyWorkflowById(Guid? workflowId, string copiedName, Guid? specifiedGuid);

		/// <summary>
		/// Check-out, check-in and undo each come in an object form and an id form, and each takes
		/// a userToken.
		/// </summary>
		[OperationContract]
        DataOperationResult<ActivityProcess> CheckOutWorkflowByObject(ActivityProcess workflow, string userToken);

		[OperationContract]
        DataOperationResult<ActivityProcess> CheckOutWorkflowById(Guid? workflowId, string userToken);

		/// <summary>
		/// Only check-in adds updateInflight and an inFlightStep Activity to the object or id and
		/// the token.
		/// </summary>
		[OperationContract]
        DataOperationResult<ActivityProcess> CheckInWorkflowByObject(ActivityProcess workflowCheckedOut, string userToken, bool? updateInflight, Cap.Configuration.Activity inFlightStep);

		[OperationContract]
        DataOperationResult<ActivityProcess> CheckInWorkflowById(Guid? workflowIdCheckedOut, string userToken, bool? updateInflight, Cap.Configuration.Activity inFlightStep);

		[OperationContract]
        DataOperationResult<ActivityProcess> UndoCheckOutWorkflowByObject(ActivityProcess workflowCheckedOut, string userToken);

		[OperationContract]
        DataOperationResult<ActivityProcess> UndoCheckOutWorkflowById(Guid? workflowId, string userToken);

    #endregion



    #region Activity

        /// <summary>
        /// The object and id forms share nine trailing parameters and differ only in whether the
        /// workflow is passed as an ActivityProcess or as its id. retryCount and definitionID are
        /// required, and ActivityParameters, routingExpression and metaData are plain strings.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Configuration.Activity> AddActivityByObject(ActivityProcess workflow, 
													Guid? specifiedGuid, 
													Guid? PositiveNextActivity, 
													Guid? NegativeNextActivity, 
													short retryCount, 
													Guid definitionID,
													string ActivityParameters,
                                                    string routingExpression, 
                                                    Guid? breakoutWorkflowId,
                                                    string metaData);

		[OperationContract]
        DataOperationResult<Cap.Configuration.Activity> AddActivityById(Guid? workflowId, 
													Guid? specifiedGuid, 
													Guid? PositiveNextActivity, 
													Guid? NegativeNextActivity, 
													short retryCount, 
													Guid definitionID,
													string ActivityParameters,
                                                    string routingExpression, 
                                                    Guid? breakoutWorkflowId,
                                                    string metaData);

		[OperationContract]
        DataOperationResult<Cap.Configuration.Activity[]> GetActivityByObject(ActivityProcess workflow, string name, Guid? id);

		[OperationContract]
        DataOperationResult<Cap.Configuration.Activity[]> GetActivityById(Guid? workflowId, string name, Guid? id);

		[OperationContract]
        DataOperationResult<Cap.Configuration.Activity> SetActivityByObject(Cap.Configuration.Activity Activity);

		/// <summary>
		/// definitionID and retryCount become nullable here and swap places. metaData moves ahead
		/// of ActivityParameters and routingExpression, and breakoutWorkflowId is absent. An
		/// AddActivityById argument list therefore has to be reordered, not reused.
		/// </summary>
		[OperationContract]
        DataOperationResult<Cap.Configuration.Activity> SetActivityById(
													Guid? ActivityId, 
													Guid? PositiveNextActivity, 
													Guid? NegativeNextActivity, 
													Guid? definitionID,
													short? retryCount,
													string metaData,
													string ActivityParameters,
                                                    string routingExpression);

		/// <summary>
		/// Both remove forms report only a bool.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> RemoveActivityByObject(Cap.Configuration.Activity Activity);

		[OperationContract]
        DataOperationResult<bool> RemoveActivityById(Guid? ActivityId);

    #endregion



    #region JobScheduleInterval

        /// <summary>
        /// Each schedule kind (interval, monthly, weekly, daily) has add, get, set and remove
        /// operations in object and id forms, and each remove takes a required permanent flag.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleInterval> AddJobScheduleIntervalByObject(Cap.Jobs.JobSchedule jobSchedule, TimeSpan interval, Guid? specifiedId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleInterval> AddJobScheduleIntervalById(Guid? jobScheduleId, TimeSpan interval, Guid? specifiedId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleInterval[]> GetJobScheduleIntervalByObject(Cap.Jobs.JobSchedule jobSchedule);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleInterval[]> GetJobScheduleIntervalById(Guid? jobScheduleId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleInterval> SetJobScheduleIntervalByObject(Cap.Jobs.JobScheduleInterval jobScheduleInterval);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleInterval> SetJobScheduleIntervalById(Guid? id, TimeSpan? interval);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleIntervalByObject(Cap.Jobs.JobScheduleInterval jobScheduleInterval, bool permanent);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleIntervalById(Guid? id, bool permanent);

    #endregion



    #region JobScheduleMonthly

        /// <summary>
        /// day is a plain int and lastDay a separate bool. Both are required on add and nullable on
        /// SetJobScheduleMonthlyById.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleMonthly> AddJobScheduleMonthlyByObject(Cap.Jobs.JobSchedule jobSchedule, int day, bool lastDay, Guid? specifiedId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleMonthly> AddJobScheduleMonthlyById(Guid? jobScheduleId, int day, bool lastDay, Guid? specifiedId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleMonthly[]> GetJobScheduleMonthlyByObject(Cap.Jobs.JobSchedule jobSchedule);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleMonthly[]> GetJobScheduleMonthlyById(Guid? jobScheduleId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleMonthly> SetJobScheduleMonthlyByObject(Cap.Jobs.JobScheduleMonthly jobScheduleMonthly);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleMonthly> SetJobScheduleMonthlyById(Guid? id, int? day, bool? lastDay);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleMonthlyByObject(Cap.Jobs.JobScheduleMonthly jobScheduleMonthly, bool permanent);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleMonthlyById(Guid? id, bool permanent);

    #endregion



    #region JobScheduleWeekly

        /// <summary>
        /// dayOfWeek uses the Day enum from the Contracts namespace, while the schedule types
        /// themselves come from the Api namespace.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleWeekly> AddJobScheduleWeeklyByObject(Cap.Jobs.JobSchedule jobSchedule, CapC.Jobs.Day dayOfWeek, Guid? specifiedId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleWeekly> AddJobScheduleWeeklyById(Guid? jobScheduleId, CapC.Jobs.Day dayOfWeek, Guid? specifiedId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleWeekly[]> GetJobScheduleWeeklyByObject(Cap.Jobs.JobSchedule jobSchedule);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleWeekly[]> GetJobScheduleWeeklyById(Guid? jobScheduleId);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleWeekly> SetJobScheduleWeeklyByObject(Cap.Jobs.JobScheduleWeekly jobScheduleWeekly);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleWeekly> SetJobScheduleWeeklyById(Guid? id, CapC.Jobs.Day? dayOfWeek);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleWeeklyByObject(Cap.Jobs.JobScheduleWeekly jobScheduleWeekly, bool permanent);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleWeeklyById(Guid? id, bool permanent);

    #endregion



    #region JobScheduleDaily

        /// <summary>
        /// Takes only the schedule and an optional id, with no times; only the id form of the daily
        /// add accepts start and end values.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleDaily> AddJobScheduleDailyByObject(Cap.Jobs.JobSchedule jobSchedule, Guid? specifiedId);

		/// <summary>
		/// Start and end can each be given as a TimeSpan or as separate hour, minute and second
		/// ints, all nullable. For 08:30, a caller could pass startTime as 8 h 30 min, or startHour
		/// 8 and startMinute 30.
		/// </summary>
		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleDaily> AddJobScheduleDailyById(Guid? jobScheduleId, TimeSpan? startTime, TimeSpan? endTime, int? startHour, int? startMinute, 
													int? startSecond, int? endHour, int? endMinute, int? endSecond, Guid? specifiedId);

		/// <summary>
		/// Unlike the other schedule getters, the daily ones also filter by id and includeDeleted.
		/// </summary>
		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleDaily[]> GetJobScheduleDailyByObject(Cap.Jobs.JobSchedule jobSchedule, Guid? id, bool? includeDeleted);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleDaily[]> GetJobScheduleDailyById(Guid? jobScheduleId, Guid? id, bool? includeDeleted);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleDaily> SetJobScheduleDailyByObject(Cap.Jobs.JobScheduleDaily jobScheduleDaily);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobScheduleDaily> SetJobScheduleDailyById(Guid? id, TimeSpan? startTime, TimeSpan? endTime, int? startHour, int? startMinute,
													int? startSecond, int? endHour, int? endMinute, int? endSecond);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleDailyByObject(Cap.Jobs.JobScheduleDaily jobScheduleDaily, bool permanent);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleDailyById(Guid? id, bool permanent);

    #endregion



    #region JobSchedule

        /// <summary>
        /// description and systemCreated can be given only here; SetJobScheduleById changes just
        /// name and displayName.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.JobSchedule> AddJobSchedule(string name, string displayName, Guid? specifiedId, string description, bool? systemCreated);

		/// <summary>
		/// Both includeDeleted and includeSysCreated are nullable.
		/// </summary>
		[OperationContract]
        DataOperationResult<Cap.Jobs.JobSchedule[]> GetJobSchedule(Guid? id, string name, string displayName, bool? includeDeleted, bool? includeSysCreated);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobSchedule> SetJobScheduleByObject(Cap.Jobs.JobSchedule jobSchedule);

		[OperationContract]
        DataOperationResult<Cap.Jobs.JobSchedule> SetJobScheduleById(Guid? jobScheduleId, string name, string displayName);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleByObject(Cap.Jobs.JobSchedule jobSchedule, bool permanent);

		[OperationContract]
        DataOperationResult<bool> RemoveJobScheduleById(Guid? jobScheduleId, bool permanent);

    #endregion



    #region JobScript

        /// <summary>
        /// Same pairing as the step definitions: this form takes the parameter definition as one
        /// string, AddJobScriptParameter takes a List&lt;ParameterBase&gt;, and isChildScript is
        /// required in both.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.JobScript> AddJobScriptSerializedParameter(
			string name, 
			string scriptBlock, 
			string displayName, 
			JobType jobType, 
			JobScope jobScope, 
			string parameterDefinition, 
			bool isChildScript);

        [OperationContract]
        DataOperationResult<Cap.Jobs.JobScript> AddJobScriptParameter(
			string name, 
			string scriptBlock, 
			string displayName, 
			JobType jobType, 
			JobScope jobScope, 
			List<ParameterBase> parameterList, 
			bool isChildScript);

        [OperationContract]
        DataOperationResult<Cap.Jobs.JobScript[]> GetJobScript(Guid? id, string name, bool? includeDeleted, JobType? jobType);

        [OperationContract]
        DataOperationResult<bool> SetJobScriptByObject(Cap.Jobs.JobScript jobScript);

        /// <summary>
        /// Reports only a bool; jobType and jobScope are nullable, unlike in the add operations.
        /// </summary>
        [OperationContract]
        DataOperationResult<bool> SetJobScriptById(Guid? id, string name, string displayName, string scriptBlock, JobType? jobType, JobScope? jobScope);

        [OperationContract]
        DataOperationResult<bool> SetJobScriptSerializedParameter();

        [OperationContract]
        DataOperationResult<bool> SetJobScriptParameter(List<ParameterBase> parameterList);

        [OperationContract]
        DataOperationResult<bool> RemoveJobScriptByObject(Cap.Jobs.JobScript jobScript, bool permanent);

        [OperationContract]
        DataOperationResult<bool> RemoveJobScriptById(Guid? id, bool permanent);

    #endregion



    #region ScheduledJob

        /// <summary>
        /// Takes both a ParameterList object and a parameters string side by side, along with a
        /// limiter string; runNow, enabled and systemCreated are nullable.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.ScheduledJob> AddScheduledJobByObject(
			Cap.Jobs.JobScript jobScript, 
			string name, 
			Cap.Jobs.JobSchedule jobSchedule, 
			string displayName, 
			DateTime? nextRuntime, 
			bool? runNow, 
			ParameterList parameterList, 
			string parameters, 
			string limiter,
			bool? enabled, 
			Guid? specifiedId, 
			bool? systemCreated);

        /// <summary>
        /// The order differs from the object form: both ids come first, then name, whereas
        /// AddScheduledJobByObject puts name between the script and the schedule.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.Jobs.ScheduledJob> AddScheduledJobById(
			Guid? jobScriptId, 
			Guid? jobScheduleId, 
			string name, 
			string displayName, 
			DateTime? nextRuntime, 
			bool? runNow, 
			ParameterList parameterList, 
			string parameters, 
			string limiter,
			bool? enabled, 
			Guid? specifiedId, 
			bool? systemCreated);

        [OperationContract]
        DataOperationResult<Cap.Jobs.ScheduledJob[]> GetScheduledJobByObject(
			Cap.Jobs.JobScript jobScript, 
			Cap.Jobs.JobSchedule jobSchedule, 
			Guid? id, 
			ParameterList parameterList, 
			string parameters, 
			JobType? type);

		/// <summary>
		/// Mirrors GetScheduledJobByObject, with the script and schedule given as ids.
		/// </summary>
		[OperationContract]
        DataOperationResult<Cap.Jobs.ScheduledJob[]> GetScheduledJobById(
			Guid? jobScriptId, 
			Guid? jobScheduleId, 
			Guid? id, 
			ParameterList parameterList, 
			string parameters, 
			JobType? type);

		[OperationContract]
        DataOperationResult<Cap.Jobs.ScheduledJob> SetScheduledJobByObject(Cap.Jobs.ScheduledJob scheduledJob);

		/// <summary>
		/// Also accepts status, scriptBlock and jobScheduleId, none of which the add operations
		/// take.
		/// </summary>
		[OperationContract]
        DataOperationResult<Cap.Jobs.ScheduledJob> SetScheduledJobById(
			Guid? scheduledJobId, 
			string displayName, 
			DateTime? nextRuntime, 
			bool? runNow, 
			ParameterList parameterList, 
			string parameters, 
			string limiter, 
			ItemStatus? status,
			bool? enabled, 
			string scriptBlock,
			Guid? jobScheduleId,
			bool? systemCreated);

		/// <summary>
		/// Neither remove form takes a permanent flag, unlike the schedule and job script removes.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> RemoveScheduledJobByObject(Cap.Jobs.ScheduledJob scheduledJob);

		[OperationContract]
        DataOperationResult<bool> RemoveScheduledJobById(Guid? scheduledJobId);

    #endregion



    #region Hold

        /// <summary>
        /// holdVerifyInterval is a nullable TimeSpan; both script values are plain strings.
        /// </summary>
        [OperationContract]
        DataOperationResult<Cap.WorkItems.Hold> AddHold(
			Guid? specifiedGuid, 
			string name, 
			string displayName, 
			string verifyHoldScript, 
			string postHoldScript, 
			TimeSpan? holdVerifyInterval);

		[OperationContract]
        DataOperationResult<Cap.WorkItems.Hold[]> GetHold(
			Guid? holdId, 
			string name, 
			string displayName);

		/// <summary>
		/// Takes the Hold object plus the same four values as SetHoldById, so the new values come
		/// from the arguments rather than from the object alone.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> SetHoldByObject(
			Cap.WorkItems.Hold hold, 
			string displayName, 
			string verifyHoldScript, 
			string postHoldScript, 
			TimeSpan? holdVerifyInterval);

		[OperationContract]
        DataOperationResult<bool> SetHoldById(
			Guid? holdId, 
			string displayName, 
			string verifyHoldScript, 
			string postHoldScript, 
			TimeSpan? holdVerifyInterval);

		[OperationContract]
        DataOperationResult<bool> RemoveHoldByObject(Cap.WorkItems.Hold hold);

		[OperationContract]
        DataOperationResult<bool> RemoveHoldById(Guid? holdId);

		/// <summary>
		/// Returns the Batch rather than a bool; error and errorMessage are required in both forms.
		/// </summary>
		[OperationContract]
        DataOperationResult<Cap.WorkItems.Batch> ReleaseHoldByObject(Cap.WorkItems.Batch batch, bool error, string errorMessage);

		[OperationContract]
        DataOperationResult<Cap.WorkItems.Batch> ReleaseHoldById(Guid? batchId, bool error, string errorMessage);

    #endregion



    #region ManualQueue

		/// <summary>
		/// All seven filters are nullable; the user filter is an int id.
		/// </summary>
		[OperationContract]
        DataOperationResult<ManualQueueItem[]> SearchManualQueue(
			Guid? itemId, 
			Guid? stepDefinitionId, 
			DateTime? entryDateFrom, 
			DateTime? entryDateTo, 
			int? userId,
			string displayField, 
			Guid? stepId);

    #endregion



    #region WorkItem

		/// <summary>
		/// Takes a concrete WorkItem, not IWorkItem as GetWorkItems returns, along with a nullable
		/// status.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> SetWorkItem(WorkItem workItem, ItemStatus? status);

    #endregion



    #region WorkQueue

        /// <summary>
        /// Returns the data-layer WorkQueue type named by its full namespace, so that type itself
        /// must be serializable by this contract. Twenty filters come first, then ordering strings
        /// and nullable paging values.
        /// </summary>
        [OperationContract]
        DataOperationResult<Capture.Core.DataLayer.WorkQueue[]> SearchWorkQueue(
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
			string activityProcessName,
			string orderByColumn, 
			string orderByDirection, 
			int? pageSize, 
			int? pageNumber);

		/// <summary>
		/// Parameters fall into three groups: twelve ending in Set, thirteen ending in Where, and
		/// six unsuffixed ones at the end. The Where group has a dueDate range where the Set group
		/// has one dueDate. With thirty-one positional arguments of repeated types such as int? and
		/// Guid?, swapping two still compiles, so named arguments are the only check available.
		/// </summary>
		[OperationContract]
        DataOperationResult<bool> SetWorkQueue(
			int? userIdSet, 
			int? workerIdSet, 
			int? cacheDatabaseIdSet,
			Guid? stepIdSet,
			Guid? roleIdSet, 
			DateTime? dueDateSet, 
			ItemStatus? statusSet, 
			WorkItemType? workItemTypeSet,
			int? cachePathIdSet,
			Guid? itemIdSet, 
			bool? stepActiveSet, 
			bool? suspendedSet, 
			int? userIdWhere,
			int? workerIdWhere, 
			int? cacheDatabaseIdWhere,
			Guid? stepIdWhere,
			Guid? roleIdWhere, 
			DateTime? dueDateFromWhere, 
			DateTime? dueDateToWhere, 
			ItemStatus? statusWhere, 
			WorkItemType? workItemTypeWhere,
			int? cachePathIdWhere,
			Guid? itemIdWhere, 
			bool? stepActiveWhere, 
			bool? suspendedWhere,
			DateTime? workerWorkerLockTimeStamp, 
			DateTime? userLockTimeStamp, 
			DateTime? scheduledDeletion,
			Guid? holdId,
			HoldStatus? holdStatus,
			DateTime? scheduledHoldVerification);

		/// <summary>
		/// Takes a single required item id and reports only an OperationResult.
		/// </summary>
		[OperationContract]
        OperationResult DeleteWorkQueue(Guid itemId);

    #endregion
    }
    #endregion
}

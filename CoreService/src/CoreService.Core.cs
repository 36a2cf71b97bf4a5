namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using ApiGenerator.Contracts.Objects;
    using Capture.Core.Data.Access;
    using Capture.Core.Data.Api.Configuration;
    using Capture.Core.Data.Configuration;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.WorkItems;
    using Capture.Core.Data.WorkItems;
    using Capture.Core.DataLayer;
    using CoreServiceTypes.Common;
    using EVVIVO.Logging.Multicast.Contracts.LogCodes;
    using Batch = Capture.Core.Data.Api.WorkItems.Batch;
    using Document = Capture.Core.Data.Api.WorkItems.Document;
    using LogEntry = Capture.Core.Data.Api.Configuration.LogEntry;
    using Page = Capture.Core.Data.Api.WorkItems.Page;
    using Activity = Capture.Core.Data.Api.Configuration.Activity;
    using ActivityDefinition = Capture.Core.Data.Api.Configuration.ActivityDefinition;

    /// <summary>
    /// The core of the service: the cluster that every operation works on, its logging, and the batch, queue, log and
    /// utility operations.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, AddressFilterMode = AddressFilterMode.Any)]
    public partial class CoreService : ICoreService
    {
        private const string ServiceType = "CoreService";

        private static Cluster _cluster;
        private static readonly object ClusterLock = new object();

        static CoreService()
        {
            _tempDir = Path.GetTempPath();
        }

        /// <summary>
        /// The cluster loaded from the core database, loaded again when its cache expires; SyncConfig replaces it.
        /// </summary>
        public Cluster Cluster
        {
            get
            {
                lock (ClusterLock)
                {
                    if (_cluster == null || _cluster.IsExpired)
                    {
                        _cluster = new Cluster(new CoreDB(Sql.GetCoreConnectionString()));
                        EventSources.SetLogger(_cluster.Logger);
                    }
                    return _cluster;
                }
            }
            set
            {
                lock (ClusterLock)
                {
                    _cluster = value;
                    EventSources.SetLogger(_cluster.Logger);
                }
            }
        }

        #region Logging

        private string ClusterName
        {
            get { return Cluster.CoreDB.Id; }
        }

        private void LogWebServiceCall(Guid correlationId, Guid itemId, string method, params object[] arguments)
        {
            EventSources.LogWebServiceCall(Codes.Core_CoreService_WebServiceCall,
                method + "(" + string.Join(", ", arguments.Select(a => a == null ? "null" : a.ToString())) + ")",
                ServiceType, ServiceType, ClusterName, correlationId, itemId);
        }

        private OperationResultMessage LogError(Guid correlationId, OperationResultMessage message)
        {
            EventSources.LogWebServiceCallError(Codes.Core_CoreService_WebServiceCallError, message.MessageRaw, ServiceType, ServiceType, ClusterName, correlationId);
            return message;
        }

        private OperationResultMessage LogException(Guid correlationId, OperationResultMessage message)
        {
            EventSources.LogWebServiceCallCriticalError(Codes.Core_CoreService_WebServiceCallCriticalError, message.MessageRaw, ServiceType, ServiceType, ClusterName, correlationId);
            return message;
        }

        private void LogStructuralChanges(Guid batchId, Guid? documentId, int? documentIndex, Guid? pageId, int? pageIndex, int eventCode, string userToken)
        {
            EventSources.LogStructuralChanges(eventCode, pageId ?? Guid.Empty, pageIndex ?? -1, documentId ?? Guid.Empty, documentIndex ?? -1, batchId, userToken);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The errors of a data layer call as the result's messages, which make it fail.
        /// </summary>
        private static T AddErrors<T>(T result, Guid correlationId, ApiReturn apiReturn, Func<Guid, OperationResultMessage, OperationResultMessage> log)
            where T : OperationResult
        {
            foreach (var record in apiReturn.OutputRecords.Where(r => r.Type == OutputRecordType.Error))
            {
                result.ResultMessages.Add(log(correlationId, new OperationResultMessage { MessageRaw = record.Payload.ToString(), State = OperationResultState.Error }));
            }
            if (apiReturn.HasErrors())
            {
                result.State = OperationResultState.Error;
            }
            return result;
        }

        /// <summary>
        /// Runs a change of a batch that the user holds, with the batch's and the change's errors in the result.
        /// </summary>
        private OperationResult ChangeBatch(string method, Batch batch, string userToken, Func<ApiReturn> change, params object[] arguments)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, batch == null ? Guid.Empty : batch.Id, method, arguments);
            var result = new OperationResult();
            if (batch == null)
            {
                result.State = OperationResultState.Error;
                result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = "Batch does not exist.", State = OperationResultState.Error }));
            }
            else if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                result.State = OperationResultState.Failure;
                result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Failure }));
            }
            else
            {
                try
                {
                    AddErrors(result, uid, change(), LogError);
                }
                catch (Exception ex)
                {
                    result.State = OperationResultState.Systemfailure;
                    result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Systemfailure }));
                }
            }
            return result;
        }

        private Document DocumentOf(Batch batch, Guid documentId)
        {
            var document = batch.Documents.SingleOrDefault(d => d.Id == documentId);
            if (document == null)
            {
                throw new ArgumentException(string.Format("Document {0} does not exist in batch {1}.", documentId, batch.Id));
            }
            return document;
        }

        private Page PageOf(Document document, Guid pageId)
        {
            var page = document.Pages.SingleOrDefault(p => p.Id == pageId);
            if (page == null)
            {
                throw new ArgumentException(string.Format("Page {0} does not exist in document {1}.", pageId, document.Id));
            }
            return page;
        }

        #endregion

        #region Batches

        public DataOperationResult<Batch> GetBatch(Guid batchId, string userToken = null)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, batchId, "GetBatch", batchId, userToken);
            var result = new DataOperationResult<Batch>(WorkItemUtility.EnsureBatch(Cluster, batchId, userToken));
            if (result.Data == null)
            {
                result.State = OperationResultState.Error;
                result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = "Batch does not exist.", State = OperationResultState.Error }));
            }
            return result;
        }

        public DataOperationResult<List<Batch>> GetBatches(Guid? activityId = null, string userToken = null, ItemStatus? status = null)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, Guid.Empty, "GetBatches", activityId, userToken, status);
            var batches = BatchLogic.Get(Cluster, userToken: userToken, status: status, activityId: activityId);
            return AddErrors(new DataOperationResult<List<Batch>>(batches.Payload == null ? null : batches.Payload.ToList()), uid, batches, LogError);
        }

        public DataOperationResult<List<IWorkItem>> GetWorkItems(WorkItemType type, Guid? workItemId, string userToken, ItemStatus? status, Guid? activityId, string name = "", bool allVersions = false, int? version = null)
        {
            LogWebServiceCall(Guid.NewGuid(), workItemId ?? Guid.Empty, "GetWorkItems", type, workItemId, userToken, status, activityId, name, allVersions, version);
            return new DataOperationResult<List<IWorkItem>>(Cluster.GetWorkItems(type, workItemId, userToken, status, activityId, name, allVersions, version));
        }

        public OperationResult LockBatch(Guid batchId, bool lockWorker = false, string userToken = null)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, batchId, "LockBatch", batchId, lockWorker, userToken);
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
            if (batch == null)
            {
                return new OperationResult { State = OperationResultState.Error, ResultMessages = { LogError(uid, new OperationResultMessage { MessageRaw = "Batch does not exist.", State = OperationResultState.Error }) } };
            }
            var result = AddErrors(new OperationResult(), uid, BatchLogic.Lock(Cluster, batch, lockWorker, userToken), LogError);
            LogStructuralChanges(batchId, null, null, null, null, Codes.Core_CoreService_LockBatch, userToken);
            return result;
        }

        public OperationResult SaveBatch(Batch batch, string userToken = null)
        {
            return ChangeBatch("SaveBatch", batch, userToken, () => BatchLogic.Save(Cluster, batch), batch == null ? (object)null : batch.Id, userToken);
        }

        public OperationResult SetBatch(Batch batch, ItemStatus? status = null, Guid? stepId = null, DateTime? dueDate = null, string userToken = null, Guid? holdId = null, HoldStatus? holdStatus = null, DateTime? scheduledHoldVerification = null)
        {
            return ChangeBatch("SetBatch", batch, userToken, () => BatchLogic.Set(Cluster, batch, status, stepId, dueDate, holdId, holdStatus, scheduledHoldVerification),
                batch == null ? (object)null : batch.Id, status, stepId, dueDate, userToken, holdId, holdStatus, scheduledHoldVerification);
        }

        /// <summary>
        /// Saves the batch as stored and sends it on from its step, unlocked.
        /// </summary>
        public OperationResult CommitBatch(Guid batchId, string userToken = null)
        {
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
            return ChangeBatch("CommitBatch", batch, userToken, () =>
            {
                Batch.ConvertToIBatch(Cluster, batch).Commit();
                LogStructuralChanges(batchId, null, null, null, null, Codes.Core_CoreService_CommitBatch, userToken);
                return new ApiReturn();
            }, batchId, userToken);
        }

        public OperationResult DeleteBatch(Guid batchId, string userToken = null)
        {
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
            return ChangeBatch("DeleteBatch", batch, userToken, () =>
            {
                LogStructuralChanges(batchId, null, null, null, null, Codes.Core_CoreService_DeleteBatch, userToken);
                return BatchLogic.Remove(Cluster, batch, true);
            }, batchId, userToken);
        }

        #endregion

        #region Documents and pages

        public OperationResult AddDocument(Batch batch, Guid? newDocumentId = null, int? documentIndex = -1, string userToken = null)
        {
            return ChangeBatch("AddDocument", batch, userToken, () =>
            {
                var added = DocumentLogic.Add(Cluster, batch, newDocumentId, documentIndex, null, null, null, null);
                if (added.Payload != null)
                    LogStructuralChanges(batch.Id, added.Payload.Id, added.Payload.Index, null, null, Codes.Core_CoreService_AddDocument, userToken);
                return added;
            }, batch == null ? (object)null : batch.Id, newDocumentId, documentIndex, userToken);
        }

        /// <summary>
        /// Adds a page to the document, with the bytes given as its image.
        /// </summary>
        public OperationResult AddPage(Batch batch, Guid documentId, Guid? specifiedPageId, string extension = null, int pageIndex = -1, byte[] fileStream = null, string userToken = null)
        {
            return ChangeBatch("AddPage", batch, userToken, () =>
            {
                var added = PageLogic.Add(Cluster, DocumentOf(batch, documentId), specifiedPageId, pageIndex);
                if (added.HasErrors() || fileStream == null)
                    return added;
                LogStructuralChanges(batch.Id, documentId, null, added.Payload.Id, added.Payload.Index, Codes.Core_CoreService_AddPage, userToken);
                return PageFileLogic.Add(Cluster, added.Payload, PageFileType.Raw, extension, null, null, new MemoryStream(fileStream));
            }, batch == null ? (object)null : batch.Id, documentId, specifiedPageId, extension, pageIndex, userToken);
        }

        public OperationResult RemovePage(Batch batch, Guid documentId, Guid pageId, string userToken = null)
        {
            return ChangeBatch("RemovePage", batch, userToken, () =>
            {
                var document = DocumentOf(batch, documentId);
                LogStructuralChanges(batch.Id, documentId, document.Index, pageId, null, Codes.Core_CoreService_RemovePage, userToken);
                return PageLogic.Remove(Cluster, document, PageOf(document, pageId));
            }, batch == null ? (object)null : batch.Id, documentId, pageId, userToken);
        }

        public OperationResult RemoveDocument(Batch batch, Guid documentId, string userToken = null)
        {
            return ChangeBatch("RemoveDocument", batch, userToken, () =>
            {
                LogStructuralChanges(batch.Id, documentId, null, null, null, Codes.Core_CoreService_RemoveDocument, userToken);
                return DocumentLogic.Remove(Cluster, batch, DocumentOf(batch, documentId));
            }, batch == null ? (object)null : batch.Id, documentId, userToken);
        }

        public OperationResult CopyPage(Batch batch, Guid documentIdFrom, Guid documentIdTo, Guid fromPageId, Guid? specifiedNewPageId = null, int? newPageIndex = -1, string userToken = null)
        {
            return ChangeBatch("CopyPage", batch, userToken, () =>
            {
                LogStructuralChanges(batch.Id, documentIdTo, null, fromPageId, newPageIndex, Codes.Core_CoreService_CopyPage, userToken);
                return PageLogic.Copy(Cluster, DocumentOf(batch, documentIdTo), PageOf(DocumentOf(batch, documentIdFrom), fromPageId), specifiedNewPageId, newPageIndex);
            }, batch == null ? (object)null : batch.Id, documentIdFrom, documentIdTo, fromPageId, specifiedNewPageId, newPageIndex, userToken);
        }

        public OperationResult CopyDocument(Batch batch, Guid documentIdFrom, Guid newDocumentId, int? newDocumentIndex = -1, List<Guid> newPageIds = null, string userToken = null)
        {
            return ChangeBatch("CopyDocument", batch, userToken, () =>
            {
                LogStructuralChanges(batch.Id, newDocumentId, newDocumentIndex, null, null, Codes.Core_CoreService_CopyDocument, userToken);
                return DocumentLogic.Copy(Cluster, batch, DocumentOf(batch, documentIdFrom), newDocumentId, newDocumentIndex ?? -1, newPageIds, batch);
            }, batch == null ? (object)null : batch.Id, documentIdFrom, newDocumentId, newDocumentIndex, userToken);
        }

        public OperationResult MoveDocument(Batch batch, Guid documentId, int index, string userToken = null)
        {
            return ChangeBatch("MoveDocument", batch, userToken, () =>
            {
                LogStructuralChanges(batch.Id, documentId, index, null, null, Codes.Core_CoreService_MoveDocument, userToken);
                return DocumentLogic.Move(Cluster, batch, DocumentOf(batch, documentId), batch, index);
            }, batch == null ? (object)null : batch.Id, documentId, index, userToken);
        }

        public OperationResult MovePage(Batch batch, Guid documentId, Guid pageId, int index, string userToken = null)
        {
            return ChangeBatch("MovePage", batch, userToken, () =>
            {
                var document = DocumentOf(batch, documentId);
                LogStructuralChanges(batch.Id, documentId, document.Index, pageId, index, Codes.Core_CoreService_MovePage, userToken);
                return PageLogic.Move(Cluster, document, PageOf(document, pageId), index);
            }, batch == null ? (object)null : batch.Id, documentId, pageId, index, userToken);
        }

        /// <summary>
        /// The bytes of the page's file of that type in the batch as stored.
        /// </summary>
        public DataOperationResult<byte[]> GetPageBytes(Guid batchID, Guid pageId, PageFileType pageType, string userToken, bool includeDeleted = false, bool useBatchCache = false)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, batchID, "GetPageBytes", batchID, pageId, pageType, userToken);
            var result = new DataOperationResult<byte[]>();
            try
            {
                var batch = WorkItemUtility.EnsureBatch(Cluster, batchID, userToken);
                var page = batch == null ? null : batch.Documents.SelectMany(d => d.Pages).SingleOrDefault(p => p.Id == pageId);
                var pageFile = page == null ? null : page.PageFiles.LastOrDefault(f => f.Type == pageType);
                if (pageFile == null)
                {
                    result.State = OperationResultState.Error;
                    result.ResultMessages.Add(LogError(uid, new OperationResultMessage { MessageRaw = string.Format("No {0} file of page {1} in batch {2}.", pageType, pageId, batchID), State = OperationResultState.Error }));
                    return result;
                }
                result.Data = File.ReadAllBytes(pageFile.FullPath());
            }
            catch (Exception ex)
            {
                result.State = OperationResultState.Systemfailure;
                result.ResultMessages.Add(LogException(uid, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Systemfailure }));
            }
            return result;
        }

        public IEnumerable<DataOperationResult<byte[]>> GetPagesBytes(Guid batchID, List<Guid> pageIds, PageFileType pageType, string userToken, bool includeDeleted = false)
        {
            return pageIds.Select(pageId => GetPageBytes(batchID, pageId, pageType, userToken, includeDeleted)).ToList();
        }

        #endregion

        #region Definitions and activities

        public DataOperationResult<List<ActivityDefinition>> GetActivityDefinitions()
        {
            LogWebServiceCall(Guid.NewGuid(), Guid.Empty, "GetActivityDefinitions");
            return new DataOperationResult<List<ActivityDefinition>>(ActivityDefinitionLogic.Get(Cluster).Payload.ToList());
        }

        public DataOperationResult<List<ActivityDefinition>> GetManualQueueDefinitions()
        {
            LogWebServiceCall(Guid.NewGuid(), Guid.Empty, "GetManualQueueDefinitions");
            return new DataOperationResult<List<ActivityDefinition>>(ActivityDefinitionLogic.Get(Cluster, activityType: ActivityType.Manual).Payload.ToList());
        }

        public DataOperationResult<List<Activity>> GetActivities(Guid[] stepIds)
        {
            LogWebServiceCall(Guid.NewGuid(), Guid.Empty, "GetActivities", stepIds == null ? null : string.Join(",", stepIds));
            return new DataOperationResult<List<Activity>>(
                Cluster.CoreDB.GetActivities(stepIds).Select(a => (Activity)(Capture.Core.Data.Configuration.Activity)a).ToList());
        }

        #endregion

        #region Queues

        public DataOperationResult<ManualQueueDelta> GetManualQueueDelta(int highestId)
        {
            LogWebServiceCall(Guid.NewGuid(), Guid.Empty, "GetManualQueueDelta", highestId);
            return new DataOperationResult<ManualQueueDelta>((ManualQueueDelta)Cluster.GetManualQueueDelta(highestId));
        }

        public DataOperationResult<WorkQueue[]> SearchWorkQueue(int? userId, int? workerId, int? cacheDatabaseId, int? cachePathId, Guid? stepId, Guid? roleId,
            DateTime? dueDateFrom, DateTime? dueDateTo, ItemStatus? status, WorkItemType? workItemType, Guid? itemId, bool? stepActive, bool? suspended,
            Guid? holdId, HoldStatus? holdStatus, DateTime? workerTimestampFrom, DateTime? workerLockTimestampTo, string userToken, string activityName,
            string activityProcessName, string orderByColumn, string orderByDirection, int? pageSize, int? pageNumber)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, Guid.Empty, "SearchWorkQueue");
            var search = WorkQueueLogic.Search(Cluster, userId, workerId, null, cacheDatabaseId, cachePathId, stepId, roleId, dueDateFrom, dueDateTo, status,
                workItemType, itemId, stepActive, suspended, holdId, holdStatus, workerTimestampFrom, workerLockTimestampTo, userToken, activityName,
                activityProcessName, orderByColumn, orderByDirection, pageSize, pageNumber);
            return AddErrors(new DataOperationResult<WorkQueue[]>(search.Payload), uid, search, LogError);
        }

        public DataOperationResult<bool> SetWorkQueue(int? userIdSet, int? workerIdSet, int? cacheDatabaseIdSet, Guid? stepIdSet, Guid? roleIdSet, DateTime? dueDateSet,
            ItemStatus? statusSet, WorkItemType? workItemTypeSet, int? cachePathIdSet, Guid? itemIdSet, bool? stepActiveSet, bool? suspendedSet, int? userIdWhere,
            int? workerIdWhere, int? cacheDatabaseIdWhere, Guid? stepIdWhere, Guid? roleIdWhere, DateTime? dueDateFromWhere, DateTime? dueDateToWhere,
            ItemStatus? statusWhere, WorkItemType? workItemTypeWhere, int? cachePathIdWhere, Guid? itemIdWhere, bool? stepActiveWhere, bool? suspendedWhere,
            DateTime? workerWorkerLockTimeStamp, DateTime? userLockTimeStamp, DateTime? scheduledDeletion, Guid? holdId, HoldStatus? holdStatus, DateTime? scheduledHoldVerification)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, itemIdWhere ?? Guid.Empty, "SetWorkQueue");
            var set = WorkQueueLogic.Set(Cluster, userIdSet, workerIdSet, cacheDatabaseIdSet, stepIdSet, roleIdSet, dueDateSet, statusSet, workItemTypeSet,
                cachePathIdSet, itemIdSet, stepActiveSet, suspendedSet, userIdWhere, workerIdWhere, cacheDatabaseIdWhere, stepIdWhere, roleIdWhere,
                dueDateFromWhere, dueDateToWhere, statusWhere, workItemTypeWhere, cachePathIdWhere, itemIdWhere, stepActiveWhere, suspendedWhere,
                workerWorkerLockTimeStamp, userLockTimeStamp, scheduledDeletion, holdId, holdStatus, scheduledHoldVerification);
            return AddErrors(new DataOperationResult<bool>(set.Payload), uid, set, LogError);
        }

        public OperationResult DeleteWorkQueue(Guid itemId)
        {
            var uid = Guid.NewGuid();
            LogWebServiceCall(uid, itemId, "DeleteWorkQueue", itemId);
            return AddErrors(new OperationResult(), uid, WorkQueueLogic.DeleteWorkQueueItem(Cluster, itemId: itemId), LogError);
        }

        #endregion

        #region Logs and utility

        public OperationResult InsertLogEntry(DateTime entryDate, string level, string message, string machineName, string serviceName, string serviceType, int code, string cluster)
        {
            Cluster.CoreDB.InsertLog(new Capture.Core.Data.Configuration.LogEntry
            {
                EntryDate = entryDate, Level = level, Message = message, MachineName = machineName, ServiceName = serviceName,
                ServiceType = serviceType, Code = code, Cluster = cluster
            });
            return new OperationResult();
        }

        public DataOperationResult<List<LogEntry>> GetLogs(DateTime startRange, DateTime endRange)
        {
            return new DataOperationResult<List<LogEntry>>(Cluster.CoreDB.GetLogEntries(startRange, endRange).Select(e => new LogEntry
            {
                Id = e.Id, EntryDate = e.EntryDate, Level = e.Level, Message = e.Message, MachineName = e.MachineName, ServiceName = e.ServiceName,
                ServiceType = e.ServiceType, Code = e.Code, Cluster = e.Cluster
            }).ToList());
        }

        public bool Ping()
        {
            return true;
        }

        public string GetVersion()
        {
            return typeof(CoreService).Assembly.GetName().Version.ToString();
        }

        #endregion
    }
}

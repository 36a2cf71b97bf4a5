using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using EVVIVO.Logging.Multicast.Contracts;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using System;
using System.Reflection;

namespace Capture.Core.Data
{
    /// <summary>
    /// The events that the data layer logs.
    /// </summary>
    public enum EventId
    {
        UpdateBatchSucceeded = Codes.Core_CoreService_SetBatch
    }

    /// <summary>
    /// Event source contracts COMPACT style: each event goes to the logger that the cluster set, when one is set.
    /// </summary>
    public static class EventSources
    {
        public static void SetLogger(ILogger logger)
        {
            _logger = logger;
        }

        private static ILogger _logger = null;

        public static void LogBatchLockChange(int eventCode, Guid batchId, string userId, bool worker = false)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
            {
                eventCode,
                batchId,
                userId,
                worker
            };

            _logger?.Always(eventCode, mb, parameterCollection);
        }

        public static void LogWorkItemStatusChange(int eventCode, Guid batchID, ItemStatus? batchStatus, string clusterID, Guid? documentID, int documentCount, ItemStatus? documentStatus, string indexUserID, int pageCount, Guid? activityId, string activityDefName, Guid? activityProcessId, string activityProcessName, string worker)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    batchID,
                    batchStatus,
                    clusterID,
                    documentID,
                    documentCount,
                    documentStatus,
                    indexUserID,
                    pageCount,
                    activityId,
                    activityDefName,
                    activityProcessId,
                    activityProcessName,
                    worker
                };

            _logger?.Always(eventCode, mb, parameterCollection);
        }

        public static void LogBatchSet(EventId eventId, string message, Guid batchId, string batchName, string workItemType, Guid activityProcessId, string activityProcessName, Guid activityId, string activityDefinitionName, string activityDefinitionType, string status, bool includesDocuments, Guid instanceGuid)
        {
            LogBatchSet((int)eventId, message, batchId, batchName, workItemType, activityProcessId, activityProcessName, activityId, activityDefinitionName, activityDefinitionType, status, includesDocuments, instanceGuid);
        }

        public static void LogBatchSet(int eventCode, string message, Guid batchId, string batchName, string workItemType, Guid activityProcessId, string activityProcessName, Guid activityId, string activityDefinitionName, string activityDefinitionType, string status, bool includesDocuments, Guid instanceGuid)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    message,
                    batchId,
                    batchName,
                    workItemType,
                    activityProcessId,
                    activityProcessName,
                    activityId,
                    activityDefinitionName,
                    activityDefinitionType,
                    status,
                    includesDocuments,
                    instanceGuid
                };

            _logger?.Verbose(eventCode, mb, parameterCollection);
        }

        public static void LogJobStatusChange(int eventCode, string clusterID, Guid jobScriptId, string jobScriptName, JobType jobType, ItemStatus status, string jobName, string worker)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    clusterID,
                    jobScriptId,
                    jobScriptName,
                    jobType,
                    status,
                    jobName,
                    worker
                };

            _logger?.Always(eventCode, mb, parameterCollection);
        }
    }
}

/*
 * Sends the service's structured events to one shared logger held in static state. SetLogger
 * installs that logger once, and it must run before any Log method, since each of them
 * dereferences _logger with no null check. Each Log method follows the same steps: it takes its
 * own MethodBase, packs its arguments into an object array, and hands the event code, method and
 * array to one logger call. The method chosen sets the severity: Always, Verbose, Error or
 * Critical.
 */
using Capture.Core.Data.Contracts.WorkItems;
using EVVIVO.Logging.Multicast.Contracts;
using System;
using System.Reflection;

namespace CoreService
{
    /// <summary>
    /// Event source contracts COMPACT style
    /// </summary>
    public static class EventSources
    {
        /// <summary>
        /// Replaces the logger for every later call from any thread, since the field is static.
        /// </summary>
        public static void SetLogger(ILogger logger)
        {
            _logger = logger;
        }

        private static object _instanceLock = new object();
        /// <summary>
        /// Stays null until SetLogger runs, so a Log call made before then throws
        /// NullReferenceException.
        /// </summary>
        private static ILogger _logger = null;

        public static void LogCoreServiceHeartbeat(int eventCode, string serviceName, string cluster)
        {
            // GetCurrentMethod returns this Log method itself, so the logger is told which event
            // it was given.
            var mb = MethodBase.GetCurrentMethod();

            // The array follows the method's parameter order, starting with eventCode, so a change
            // to the signature needs the same change here.
            object[] parameterCollection = new object[]
                {
                    eventCode,
                    serviceName,
                    cluster
                };
            
            // Heartbeats go through Always, so they are passed on whatever verbosity the logger
            // has.
            _logger.Always(eventCode, mb, parameterCollection);
        }

        public static void LogWebServiceCall(int eventCode, string message, string serviceType, string serviceName, string cluster, Guid correlationId, Guid itemId)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    message,
                    serviceType,
                    serviceName,
                    cluster,
                    correlationId,
                    itemId
                };
            
            // Routine calls are logged at Verbose, unlike the error methods below, which take a
            // LoggingLevel in place of itemId.
            _logger.Verbose(eventCode, mb, parameterCollection);
        }

        /// <summary>
        /// level only travels as a value in the array; the severity is fixed by the Error call
        /// below. When the caller omits level, it is LoggingLevel.Parameters.
        /// </summary>
        public static void LogWebServiceCallError(int eventCode, string message, string serviceType, string serviceName, string cluster, Guid correlationId, LoggingLevel level = LoggingLevel.Parameters)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    message,
                    serviceType,
                    serviceName,
                    cluster,
                    correlationId,
                    level
                };
            
            _logger.Error(eventCode, mb, parameterCollection);            
        }

        /// <summary>
        /// Same payload as LogWebServiceCallError, but the logger call used is Critical.
        /// </summary>
        public static void LogWebServiceCallCriticalError(int eventCode, string message, string serviceType, string serviceName, string cluster, Guid correlationId, LoggingLevel level = LoggingLevel.Parameters)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    message,
                    serviceType,
                    serviceName,
                    cluster,
                    correlationId,
                    level
                };

            _logger.Critical(eventCode, mb, parameterCollection);
        }

        /// <summary>
        /// The page and document indices are sent beside their ids, so one event fully places the
        /// page within its batch.
        /// </summary>
        public static void LogStructuralChanges(int eventCode, Guid pageId, int pageIndex, Guid documentId, int documentIndex, Guid batchId, string userId)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    pageId,
                    pageIndex,
                    documentId,
                    documentIndex,
                    batchId,
                    userId
                };

            _logger.Always(eventCode, mb, parameterCollection);
        }

        /// <summary>
        /// The Activity parameters are capitalised, but they are still placed in declaration order,
        /// after workflowName.
        /// </summary>
        public static void LogWorkerStepAdvanced(int eventCode, string message, Guid workItemId, string workItemName, Guid workflowId, string workflowName, Guid ActivityId, string ActivityDefName, string ActivityType, string workItemStatus)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
                {
                    eventCode,
                    message,
                    workItemId,
                    workItemName,
                    workflowId,
                    workflowName,
                    ActivityId,
                    ActivityDefName,
                    ActivityType,
                    workItemStatus
                };
            
            _logger.Verbose(eventCode, mb, parameterCollection);
        }

        /// <summary>
        /// The nullable status and id arguments go into the array unchanged, so a null comes out as
        /// a null element.
        /// </summary>
        public static void LogWorkItemStatusChange(int eventCode, Guid batchID, ItemStatus? batchStatus, string clusterID, Guid? documentID, int documentCount, ItemStatus? documentStatus, string indexUserID, int pageCount, Guid? activityId, string activityDefName, Guid? activityProcessId, string activityProcessName)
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
                    activityProcessName
                };
            
            _logger.Always(eventCode, mb, parameterCollection);
        }

        public static void LogBatchLockChange(int eventCode, Guid batchId, string userId)
        {
            var mb = MethodBase.GetCurrentMethod();

            object[] parameterCollection = new object[]
            {
                eventCode,
                batchId,
                userId
            };

            // Lock changes use Always, as heartbeats and status changes do.
            _logger.Always(eventCode, mb, parameterCollection);
        }
    }
}

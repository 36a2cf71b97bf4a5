/*
 * Holds one cluster's configuration: the core database, the cache, monitor and reporting
 * databases, workers, roles, processes, scripts and schedules, each as a settable list. Alongside
 * the lists sit load and reload calls, a settable expiry time and flag with RenewCacheTimeout, and
 * calls that create batches and fetch work items.
 */
using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using EVVIVO.Logging.Multicast.Contracts;

namespace Capture.Core.Data.Contracts.Configuration
{
	public interface ICluster
	{
        string ConnectionString { get; set; }
        DateTime CacheExpiration { get; set; }
        bool IsExpired { get; set; }
        ICoreDB CoreDB { get; set; }
        List<ICacheDatabase> CacheDatabases { get; set; }
        List<IMonitorDatabase> MonitorDatabases { get; set; }
        List<IReportingDatabase> ReportingDatabases { get; set; }
        List<ICachePath> CachePaths { get; set; }
        List<IWorker> Workers { get; set; }
        List<IServiceEndpoint> ServiceEndpoints { get; set; }
        List<IRole> Roles { get; set; }
        List<IActivityProcess> ActivityProcesses { get; set; }
        List<IUser> Users { get; set; }
        List<IActivityDefinition> ActivityDefinitions { get; set; }
        List<IActivity> AllActivities { get; set; }
        List<IJobScript> JobScripts { get; set; }
        List<IJobSchedule> JobSchedules { get; set; }
        List<ICommonScript> CommonScripts { get; set; }

		void LoadEverything();
		void RenewCacheTimeout();
        /// <summary>
        /// Two overloads: this one takes no batch id and the next takes one explicitly; both leave
        /// the cache database and the cache path optional.
        /// </summary>
        IBatch CreateBatch(string batchName, Guid activityProcessID, int slaMinutes, ICacheDatabase cacheDatabase = null, ICachePath cachePath = null);
        IBatch CreateBatch(Guid BatchId, string batchName, Guid activityProcessID, int slaMinutes, ICacheDatabase cacheDatabase = null, ICachePath cachePath = null);
        IActivity GetActivities(Guid activityID);
        IManualQueueDelta GetManualQueueDelta(int highestID);
        ICluster Clone();
        /// <summary>
        /// allVersions and version mirror the same arguments of ICacheDB.GetBatches.
        /// </summary>
        List<IWorkItem> GetWorkItems(WorkItemType type, Guid? workItemId, string userToken, ItemStatus? status, Guid? activityId, string name = "", bool allVersions = false, int? version = null);
        IWorkItem TryGetManualItem(Guid itemID, bool lockItem, string userToken);
	    /// <summary>
	    /// Takes the role, worker id and child Guid in the same order as
	    /// ICoreDB.GetNextWorkQueueItem.
	    /// </summary>
	    IWorkItem GetNextWorkItem(Guid roleID, int workerId, Guid childId);

        ILogger Logger { get; set; }

        void ReloadEverything();
	}
}

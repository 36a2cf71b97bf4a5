using System;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// Common contract for batches, documents, pages and scheduled jobs: database handles,
    /// activity, status, role, due date, locks, cache path, identity, order, manual queue fields,
    /// and hold and deletion scheduling. Its methods enter an activity process, save, commit, lock,
    /// unlock, record errors and release.
    /// </summary>
    public interface IWorkItem
    {
        ICoreDB CoreDb { get; set; }
        ICacheDatabase CacheDatabase { get; set; }
        WorkItemType WorkItemType { get; set; }
        IActivity Activity { get; set; }
        bool ActivityActive { get; set; }
        ItemStatus Status { get; set; }
        /// <summary>
        /// Role object and RoleID Guid sit side by side.
        /// </summary>
        IRole Role { get; set; }
        Guid RoleID { get; set; }
        DateTime DueDate { get; set; }
        string LockedUserToken { get; set; }
        Guid? LockedWorkerChildId { get; set; }
        bool Suspended { get; set; }
        ICachePath CachePath { get; set; }
        Guid GUID { get; set; }
        bool ReadOnly { get; set; }
        bool IsMaster { get; }
        IActivityDefinition ActivityDefinition { get; set; }
        Guid BatchID { get; set; }
        IManualQueueFieldCollection ManualQueueFields { get; set; }
        int Version { get; set; }
        int Index { get; set; }

        IActivityProcess ActivityProcess { get; set; }
        void EnterActivityProcess(ICluster cluster, IActivityProcess activityProcess);
        void Save();
        /// <summary>
        /// deleteManualQueue defaults to true when omitted.
        /// </summary>
        void Commit(bool deleteManualQueue = true);
        void UpdateManualQueueItem();
        /// <summary>
        /// Both parameters are optional; lockWorker defaults to false.
        /// </summary>
        bool Lock(bool lockWorker = false, string userToken = "");
        /// <summary>
        /// Both flags default to false.
        /// </summary>
        bool Unlock(bool unlockWorker = false, bool unlockUser = false);
        void Error(Exception exc);
        void Release();
        DateTime? WorkerLockTimeStamp { get; set; }
        DateTime? UserLockTimeStamp { get; set; }
        DateTime? ScheduledDeletion { get; set; }
        Guid? HoldId { get; set; }
        HoldStatus? HoldStatus { get; set; }
        DateTime? ScheduledHoldVerification { get; set; }
    }
}

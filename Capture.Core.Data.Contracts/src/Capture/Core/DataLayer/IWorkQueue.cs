/*
 * Declares one work queue row: the item's Guid and type, its activity and whether that activity is
 * active, status, role, due date, worker and user lock fields with timestamps, cache database and
 * path ids, suspension, and hold and deletion scheduling. The last six properties match IWorkItem
 * in name and type, while activity, role and cache appear here only as nullable ids.
 */
using System;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.DataLayer
{
    public interface IWorkQueue
    {
        Guid ItemId { get; set; }
        Capture.Core.Data.Contracts.Configuration.WorkItemType ItemType { get; set; }
        Guid? ActivityId { get; set; }
        Boolean ActivityActive { get; set; }
        ItemStatus Status { get; set; }
        Guid? RoleId { get; set; }
        DateTime DueDate { get; set; }
        Int32? LockWorkerId { get; set; }
        Guid? LockWorkerChildId { get; set; }
        Int32? CacheDatabaseId { get; set; }
        Int32? CachePathId { get; set; }
        Boolean Suspended { get; set; }
        string UserToken { get; set; }
        DateTime? WorkerLockTimeStamp { get; set; }
        DateTime? UserLockTimeStamp { get; set; }
        DateTime? ScheduledDeletion { get; set; }
        Guid? HoldId { get; set; }
        HoldStatus? HoldStatus { get; set; }
        DateTime? ScheduledHoldVerification { get; set; }
    }
}

/*
 * Mutable data record implementing IWorkQueue that holds one queued work item's identity, type,
 * status, due date, worker and user lock details, cache location, suspension and batch-hold
 * fields, with no logic of its own.
 */
using System;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.DataLayer
{
    /// <summary>
    /// Silences the code-analysis naming rule CA1711, which flags type names ending in a collection
    /// suffix such as Queue.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public class WorkQueue : IWorkQueue
    {
        /// <summary>
        /// Every property is an unchecked auto-property, so empty Guids, default dates and nulls
        /// are stored as given.
        /// </summary>
        public Guid ItemId { get; set; }
        public WorkItemType ItemType { get; set; }
        public Guid? ActivityId { get; set; }
        public ItemStatus Status { get; set; }
        public Guid? RoleId { get; set; }
        public DateTime DueDate { get; set; }
        public int? LockWorkerId { get; set; }
        public Guid? LockWorkerChildId { get; set; }
        public int? WorkerId { get; set; }
        public int? CacheDatabaseId { get; set; }
        public int? CachePathId { get; set; }
        public bool ActivityActive { get; set; }
        public bool Suspended { get; set; }
        public string UserToken { get; set; }
        public DateTime? WorkerLockTimeStamp { get; set; }
        public DateTime? UserLockTimeStamp { get; set; }
        public DateTime? ScheduledDeletion { get; set; }
        //batch hold 
        public Guid? HoldId { get; set; }
        /// <summary>
        /// The property shares its name with its enum type, which C# resolves by context.
        /// </summary>
        public HoldStatus? HoldStatus { get; set; }
        public DateTime? ScheduledHoldVerification { get; set; }

    }
}

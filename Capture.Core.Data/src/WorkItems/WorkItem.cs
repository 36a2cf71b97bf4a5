/*
 * Models an abstract unit of capture work (a batch, document, page or scheduled job) that carries
 * its routing state, lock state and timestamps, and persists itself through a core database and a
 * cache database. Callers first call Lock, which clears ReadOnly on the item and, for a batch, on
 * its documents and pages. Commit then checks that the item is master and writable, calls Save,
 * routes the item to the core database by status, and sets ReadOnly back to true. Save walks a
 * batch's documents, pages and page files, activating New items and consuming a change flag in
 * system metadata to decide whether a document's version advances.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.Exceptions;
using Capture.Core.Utility;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;

namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// IsReference keeps object identity during data-contract serialization, so a shared or cyclic
    /// reference is written once; only the members marked DataMember (GUID and BatchID) are
    /// serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(WorkItems.WorkItem))]
    public abstract class WorkItem : IWorkItem
    {
        protected Guid _guid;
        protected DateTime _waitExpirationTime;
        protected ItemStatus _status;

        private Metadata _metadata;

        protected bool _readOnly = true;

        private Capture.Core.Data.Configuration.Activity _activity;
        private Capture.Core.Data.Configuration.ActivityDefinition _activityDefinition;
        private Contracts.Configuration.IActivityProcess _activityProcess;
        private Contracts.Configuration.ICacheDatabase _cacheDatabase;
        private ICoreDB _coreDb;
        private Contracts.Configuration.ICachePath _cachePath;

        private Contracts.Configuration.IRole _role;

        private Guid? _lockedWorkerChildId = null;
        public int Version
        {
            get;
            set;
        }

        /// <summary>
        /// The setter stores a new ActivityProcess built from the given value, not the given object
        /// itself; null clears the field.
        /// </summary>
        public IActivityProcess ActivityProcess
        {
            get
            {
                return _activityProcess;
            }
            set
            {
                if (value == null)
                {
                    _activityProcess = null;
                    return;
                }
                else
                {
                    _activityProcess = new ActivityProcess(value);
                }
            }
        }

        public ProcessingLevel ProcessingLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike ActivityProcess, this setter has no null branch: every assignment constructs a
        /// new CoreDB from the value.
        /// </summary>
        public ICoreDB CoreDb
        {
            get
            {
                return _coreDb;
            }
            set
            {
                _coreDb = new Capture.Core.Data.Access.CoreDB(value);
            }
        }

        public string LockedUserToken
        {
            get;
            set;
        }

        public Guid? LockedWorkerChildId
        {
            get
            {
                return _lockedWorkerChildId;
            }
            set
            {
                _lockedWorkerChildId = value;
            }
        }

        public bool ActivityActive
        {
            get;
            set;
        }

        public bool Suspended
        {
            get;
            set;
        }

        public abstract WorkItemType WorkItemType { get; set; }

        public Capture.Core.Data.Contracts.Configuration.ICachePath CachePath
        {
            get
            {
                return _cachePath;
            }
            set
            {
                _cachePath = new Capture.Core.Data.Configuration.CachePath(value);
            }
        }

        [DataMember]
        public Guid GUID
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        public bool ReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Scheduled jobs and batches are always master. A document or page is master only when
        /// ProcessingLevel names its own level; for example, a Document whose ProcessingLevel is
        /// Page returns false, so Commit throws on it.
        /// </summary>
        public bool IsMaster
        {
            get
            {
                if (this is IScheduledJob || this is WorkItems.Batch)
                {
                    return true;
                }
                else if (this is WorkItems.Document && ProcessingLevel == Data.WorkItems.ProcessingLevel.Document)
                {
                    return true;
                }
                else if (this is WorkItems.Page && ProcessingLevel == Data.WorkItems.ProcessingLevel.Page)
                {
                    return true;
                }

                return false;
            }
            private set
            {

            }
        }

        public DateTime DueDate
        {
            get;
            set;
        }

        /// <summary>
        /// Activity must be assigned before the lookup because the lambda reads
        /// Activity.DefinitionID. Single throws if the cluster has no matching definition or more
        /// than one. RoleID is taken from the resolved definition. The activityProcess argument is
        /// read only for its first activity; it is not stored in ActivityProcess.
        /// </summary>
        public void EnterActivityProcess(ICluster cluster, IActivityProcess activityProcess)
        {
            Activity = new Capture.Core.Data.Configuration.Activity(activityProcess.FirstActivity);
            ActivityDefinition = new Capture.Core.Data.Configuration.ActivityDefinition(cluster.ActivityDefinitions.Single(sd => sd.ID.Equals(Activity.DefinitionID)));
            RoleID = ActivityDefinition.RoleID;
        }

        public Capture.Core.Data.Contracts.Configuration.IActivity Activity
        {
            get
            {
                return _activity;
            }
            // Non-null values are wrapped in a new Activity, and null clears the field, matching
            // the other configuration setters.
            set
            {
                if (value != null)
                {
                    _activity = new Capture.Core.Data.Configuration.Activity(value);
                    return;
                }
                _activity = null;
            }
        }

        public Contracts.Configuration.IActivityDefinition ActivityDefinition
        {
            get
            {
                return _activityDefinition;
            }
            set
            {
                if (value == null)
                {
                    _activityDefinition = null;
                    return;
                }
                else
                {
                    _activityDefinition = new Capture.Core.Data.Configuration.ActivityDefinition(value);
                }
            }
        }

        public Contracts.Configuration.IRole Role
        {
            get
            {
                return _role;
            }
            set
            {
                if (value == null)
                {
                    _role = null;
                    return;
                }
                else
                {
                    _role = new Capture.Core.Data.Configuration.Role(value);
                }
            }
        }

        public Guid RoleID
        {
            get;
            set;
        }

        public DateTime? WorkerLockTimeStamp
        {
            get;
            set;
        }

        public DateTime? UserLockTimeStamp
        {
            get;
            set;
        }

        public DateTime? ScheduledDeletion
        {
            get;
            set;
        }

        public Guid? HoldId
        {
            get;
            set;
        }

        public HoldStatus? HoldStatus
        {
            get;
            set;
        }

        public DateTime? ScheduledHoldVerification
        {
            get;
            set;
        }

        [DataMember]
        public Guid BatchID
        {
            get;
            set;
        }

        public Capture.Core.Data.Contracts.Configuration.ICacheDatabase CacheDatabase
        {
            get
            {
                return _cacheDatabase;
            }
            set
            {
                _cacheDatabase = new Capture.Core.Data.Configuration.CacheDatabase(value);
            }
        }

        /// <summary>
        /// Scheduled jobs return at once, so they reach neither the core database nor the cache
        /// database.
        /// </summary>
        public void Save()
        {
            // This system-metadata key holds the strings "true" or "false"; a true value marks an
            // item as changed since the last save.
            var changeKey = "DocumentChanged";

            if (this is Capture.Core.Data.Contracts.Jobs.IScheduledJob)
            {
                return;
            }

            // A New item is registered with the core database through its batch interface, then
            // set to version 1 and Active, so later saves skip this branch.
            if (Status == ItemStatus.New)
            {
                CoreDb.CreateWorkItem((IBatch)this);
                Version = 1;
                Status = ItemStatus.Active;
            }

            if (this is IBatch)
            {
                foreach (Document document in (this as IBatch).Documents)
                {
                    bool advanceDocumentVersion = false;
                    bool justCreated = false;

                    // A new document starts at version 1 with its change flag forced to "false",
                    // whether or not the key already existed. justCreated stops its pages and page
                    // files from bumping that version in the same pass.
                    if (document.Status == ItemStatus.New)
                    {
                        document.Version = 1;
                        document.Status = ItemStatus.Active;
                        justCreated = true;

                        var metadata = document.Metadata["System"];
                        if (metadata.ContainsKey(changeKey))
                            metadata[changeKey] = "false";
                        else
                            metadata.Add(changeKey, "false");
                    }
                    else
                    {
                        var metadata = document.Metadata["System"];
                        // Convert.ToBoolean parses "true" or "false" without regard to case and
                        // throws FormatException on other text. It is only reached when the key is
                        // present.
                        if (metadata.ContainsKey(changeKey) && Convert.ToBoolean(metadata[changeKey]))
                        {
                            advanceDocumentVersion = true;
                            document.Metadata["System"][changeKey] = "false";
                        }
                    }

                    // Pages never get a version bump of their own. A flagged page only marks its
                    // parent document for an increment, and the flag is reset so the next save
                    // does not count it again.
                    foreach (Page page in document.Pages)
                    {
                        if (page.Status == ItemStatus.New)
                        {
                            page.Version = 1;
                            page.Status = ItemStatus.Active;
                        }

                        var metadata = page.Metadata["System"];
                        if (metadata.ContainsKey(changeKey) && Convert.ToBoolean(metadata[changeKey]))
                        {
                            if (!justCreated)
                                advanceDocumentVersion = true;

                            page.Metadata["System"][changeKey] = "false";
                        }

                        // Page files work like pages: their flag can advance the document's
                        // version, and it is cleared once read.
                        foreach (PageFile pageFile in page.PageFiles)
                        {
                            var metadata2 = pageFile.Metadata["System"];
                            if (metadata2.ContainsKey(changeKey) && Convert.ToBoolean(metadata2[changeKey]))
                            {
                                if (!justCreated)
                                    advanceDocumentVersion = true;

                                pageFile.Metadata["System"][changeKey] = "false";
                            }
                        }
                    }

                    // The version rises by at most one per save. For example, an existing document
                    // at version 3 with two flagged pages ends at version 4, with both flags reset
                    // to "false".
                    if (advanceDocumentVersion)
                    {
                        document.Version++;
                    }
                }
            }

            // The cache write runs for every item that is not a scheduled job, whether or not it
            // is a batch.
            CacheDatabase.Database.Save(this);
        }

        /// <summary>
        /// Save reads this to detect New items, and Commit switches on it to choose the core
        /// database call.
        /// </summary>
        public ItemStatus Status { get { return _status; } set { _status = value; } }

        public void UpdateManualQueueItem()
        {
            CoreDb.CommitItemToManual(this);
        }

        /// <summary>
        /// The master check runs before the lock check, so a non-master item throws the master
        /// message even when it is also read-only.
        /// </summary>
        public void Commit(bool deleteManualQueue = true)
        {
            if (!IsMaster)
            {
                throw new Exception("Commit may only be called on the master object");
            }

            if (ReadOnly)
            {
                throw new Exception("Commit may not be called because item is not locked");
            }

            // Scheduled jobs are completed directly and return early, without Save or any of the
            // status routing below.
            if (this is IScheduledJob)
            {
                CoreDb.CompleteJob(this as IScheduledJob);
                return;
            }
            else
            {
                Save();

                // Only a Complete status with an active activity takes the completion path. A
                // batch first drops its manual queue entry when deleteManualQueue is true, then
                // completes; a non-batch master is completed into its batch. Every other case goes
                // to CommitItem, which receives the deleteManualQueue flag.
                if (ActivityActive)
                {
                    switch (Status)
                    {
                        case ItemStatus.Complete:
                            {
                                if (this is Batch)
                                {
                                    if (deleteManualQueue)
                                        CoreDb.DeleteManualQueueItem(GUID);
                                    CoreDb.CompleteItem(this);
                                }
                                else
                                {
                                    CoreDb.CompleteDocumentToBatch((Document)this);
                                }
                            }
                            break;
                        default:
                            {
                                CoreDb.CommitItem(this, deleteManualQueue);
                            }
                            break;
                    }
                }
                else
                {
                    CoreDb.CommitItem(this, deleteManualQueue);
                }
            }

            // After a commit the item is read-only again, so another Lock is needed before the
            // next Commit.
            ReadOnly = true;
        }

        /// <summary>
        /// The core database decides whether the lock succeeds. On failure nothing changes and
        /// nothing is logged. On success, ReadOnly is cleared on the item and, for a batch, on its
        /// documents and their pages.
        /// </summary>
        public bool Lock(bool lockWorker = false, string userToken = null)
        {
            bool ret;

            ret = CoreDb.LockWorkItem(GUID, lockWorker, userToken);

            if (ret)
            {
                ReadOnly = false;
                if (this is Batch)
                {
                    foreach (IDocument document in (this as Batch).Documents)
                    {
                        document.ReadOnly = false;
                        foreach (IPage page in document.Pages)
                        {
                            page.ReadOnly = false;
                        }
                    }
                }

                // A null or empty token leaves any earlier LockedUserToken in place.
                if (!string.IsNullOrEmpty(userToken))
                {
                    LockedUserToken = userToken;
                }

                // The extra true argument separates worker locks from user locks in the log entry.
                if (lockWorker)
                {
                    EventSources.LogBatchLockChange(Codes.Core_CoreService_LockBatch, GUID, userToken, true);
                }
                else
                {
                    EventSources.LogBatchLockChange(Codes.Core_CoreService_LockBatch, GUID, userToken);
                }
            }

            return ret;
        }

        /// <summary>
        /// On success, ReadOnly is restored on the item and, for a batch, on its documents and
        /// pages. LockedUserToken is cleared only when unlockUser is true.
        /// </summary>
        public bool Unlock(bool unlockWorker = false, bool unlockUser = false)
        {
            bool ret;

            ret = CoreDb.UnlockWorkItem(GUID, unlockWorker, unlockUser);

            if (ret)
            {
                ReadOnly = true;
                if (this is Batch)
                {
                    foreach (IDocument document in (this as Batch).Documents)
                    {
                        document.ReadOnly = true;
                        foreach (IPage page in document.Pages)
                        {
                            page.ReadOnly = true;
                        }
                    }
                }


                if (unlockUser)
                {
                    LockedUserToken = null;
                }
            }


            // This log entry is written whether or not the core database reported success, and it
            // always carries an empty token.
            if (unlockWorker)
            {
                EventSources.LogBatchLockChange(Codes.Core_CoreService_UnLockBatch, GUID, "", true);
            }
            else
            {
                EventSources.LogBatchLockChange(Codes.Core_CoreService_UnLockBatch, GUID, "");
            }

            return ret;
        }

        /// <summary>
        /// The core database receives the item and the exception, and the item is then made
        /// read-only without going through Save.
        /// </summary>
        public void Error(Exception exc)
        {
            CoreDb.ErrorItem(this, exc);
            ReadOnly = true;
        }

        /// <summary>
        /// Hands the item back to the core database and makes it read-only. Like Error, it does not
        /// call Save first.
        /// </summary>
        public void Release()
        {
            CoreDb.ReleaseItem(this);
            ReadOnly = true;
        }

        public IManualQueueFieldCollection ManualQueueFields { get; set; }

        /// <summary>
        /// The Metadata instance is created on first read and bound to this item, and later reads
        /// return the same instance. Save reads its "System" section on documents, pages and page
        /// files.
        /// </summary>
        public Metadata Metadata
        {
            get
            {
                if (_metadata == null)
                {
                    _metadata = new Metadata(this);
                }
                return _metadata;
            }
            set
            {

            }
        }

        public int Index
        {
            get;
            set;
        }

        public bool IsDirty
        {
            get;
            set;
        }
    }
}

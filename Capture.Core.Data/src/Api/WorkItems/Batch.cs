/*
 * Holds a serializable, API-facing copy of a batch work item and converts it to and from the data
 * layer's IBatch. State comes in through the internal IBatch constructor or through Replace, which
 * overwrites an existing instance in place. It goes back out through ConvertToIBatch, which needs
 * an ICluster to rebuild cluster-bound cache, database and configuration objects. Documents are
 * converted one at a time by the Document type's own constructor and ConvertToIDocument. Each
 * inner metadata dictionary is copied on every path, so the API and data-layer objects never share
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.Api.WorkItems
{
    [Serializable]
    public class Batch
    {
        public ItemStatus Status { get; internal set; }
        public Guid Id { get; internal set; }
        public string LockedUserToken { get { return _LockedUserToken; } }
        /// <summary>
        /// Locked is the inverse of _ReadOnly, so a batch whose source reports ReadOnly true shows
        /// Locked as false.
        /// </summary>
        public Boolean Locked { get { return !_ReadOnly; } }
        public IReadOnlyList<Document> Documents { get { return _documents; } }

        /// <summary>
        /// Builds a new case-insensitive outer dictionary on every read and wraps each inner
        /// dictionary in a ReadOnlyDictionary. The wrappers are views rather than copies, so later
        /// changes to the inner dictionaries in _Metadata show through. Two keys that differ only
        /// in case would make Add throw ArgumentException.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> Metadata
        {
            get
            {
                var r = new Dictionary<string, IReadOnlyDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                foreach (var item in _Metadata.Items)
                {
                    r.Add(item.Key, new ReadOnlyDictionary<string, string>(item.Value));
                }

                return new ReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>(r);
            }
        }

        public CacheDatabase CacheDatabase { get { return _CacheDatabase; } }
        public CachePath CachePath { get { return _CachePath; } }
        public String Name { get; internal set; }
        /// <summary>
        /// OptionalField lets deserialization succeed when the stream lacks this field. Formatter
        /// deserialization does not run field initializers, so in that case the value is 0 rather
        /// than 5.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private int _slaMinutes = 5;
        public Int32 SlaMinutes { get { return _slaMinutes; } internal set { _slaMinutes = value; } }
        public Int32 Version { get; set; }

        public ActivityProcess ActivityProcess { get; internal set; }
        public Worker Worker { get; internal set; }
        public Activity Activity { get; internal set; }
        public Role Role { get; internal set; }
        public Boolean ActivityActive { get; internal set; }

        public Nullable<DateTime> WorkerLockTimeStamp { get; internal set; }
        public Nullable<DateTime> UserLockTimeStamp { get; internal set; }
        public Nullable<DateTime> ScheduledDeletion { get; internal set; }

        public Nullable<Guid> LockWorkerChildId { get; internal set; }

        public Nullable<Guid> HoldId { get; internal set; }
        public Nullable<HoldStatus> HoldStatus { get; internal set; }
        public Nullable<DateTime> ScheduledHoldVerification { get; internal set; }

        internal Metadata _Metadata = new Metadata();
        internal String _LockedUserToken = "";
        /// <summary>
        /// Defaults to true, so a batch built with the parameterless constructor reports Locked as
        /// false.
        /// </summary>
        internal Boolean _ReadOnly = true;
        internal List<Document> _documents = new List<Document>();
        internal CacheDatabase _CacheDatabase = new CacheDatabase();
        internal CachePath _CachePath = new CachePath();
        internal Boolean _StructureChange;

        /// <summary>
        /// Leaves all state at the field initializers: empty documents and metadata, new
        /// CacheDatabase and CachePath objects, SlaMinutes 5, and Locked false.
        /// </summary>
        public Batch()
        {
        }

        /// <summary>
        /// The documents list is stored by reference, so the caller's later changes to it show in
        /// Documents. Each metadata inner dictionary is copied, and a null metadata argument throws
        /// when it is enumerated. Name, the configuration references and the timestamps stay unset.
        /// </summary>
        public Batch(Boolean locked, ItemStatus status, Guid id, Int32 version, List<Document> documents, Dictionary<string, Dictionary<string, string>> metadata, CacheDatabase cacheDatabase, CachePath cachePath, Guid? lockWorkerChildId)
        {
            this._ReadOnly = locked;
            this.Status = status;
            this.Id = id;
            this.Version = version;
            this._documents = documents;

            foreach (var item in metadata)
            {
                _Metadata.Items.Add(item.Key, new Dictionary<string, string>(item.Value));
            }

            this._CacheDatabase = cacheDatabase;
            this._CachePath = cachePath;

            LockWorkerChildId = lockWorkerChildId;
        }

        /// <summary>
        /// Copies state from a data-layer batch. CachePath, CacheDatabase and Documents keep their
        /// empty defaults when the source values are null, and each document is rebuilt through the
        /// Document constructor.
        /// </summary>
        internal Batch(IBatch batch)
        {
            this.UserLockTimeStamp = batch.UserLockTimeStamp;
            this.WorkerLockTimeStamp = batch.WorkerLockTimeStamp;
            this.ScheduledDeletion = batch.ScheduledDeletion;
            this.Id = batch.GUID;
            this.Name = batch.Name;
            this.SlaMinutes = batch.SlaMinutes;
            this.Status = batch.Status;

            this._ReadOnly = batch.ReadOnly;

            if (batch.CachePath != null)
            {
                this._CachePath = new CachePath(batch.CachePath);
            }

            if (batch.CacheDatabase != null)
            {
                this._CacheDatabase = new CacheDatabase(batch.CacheDatabase);
            }

            if (batch.Documents != null && batch.Documents.Any())
            {
                foreach (Capture.Core.Data.WorkItems.Document item in batch.Documents)
                {
                    this._documents.Add(new Document(item));
                }
            }

            this._LockedUserToken = batch.LockedUserToken;

            // Metadata is read from the concrete data-layer Batch, so this cast throws
            // InvalidCastException for any other IBatch implementation.
            foreach (var item in ((Capture.Core.Data.WorkItems.Batch)batch).Metadata.Items)
            {
                this._Metadata.Items.Add(item.Key, new Dictionary<string, string>(item.Value));
            }

            if (batch.Activity != null)
            {
                // Each configuration reference is cast to its concrete data-layer type and then
                // explicitly converted to the API type; a null source leaves the property null.
                this.Activity = (Activity)((Capture.Core.Data.Configuration.Activity)batch.Activity);
            }

            this._ReadOnly = batch.ReadOnly;

            if (batch.ActivityProcess != null)
            {
                this.ActivityProcess = (ActivityProcess)((Capture.Core.Data.Configuration.ActivityProcess)batch.ActivityProcess);
            }

            if (batch.Role != null)
            {
                this.Role = (Role)((Capture.Core.Data.Configuration.Role)batch.Role);
            }

            this.ActivityActive = batch.ActivityActive;

            this.HoldId = batch.HoldId;
            this.HoldStatus = batch.HoldStatus;
            this.ScheduledHoldVerification = batch.ScheduledHoldVerification;

            this.Version = batch.Version;

            this.LockWorkerChildId = batch.LockedWorkerChildId;
        }

        /// <summary>
        /// Overwrites oldBatch in place, so references already held to that instance see the new
        /// state. The documents list and the Metadata object are replaced rather than cleared, so a
        /// list obtained earlier from Documents keeps the old entries. batch.Documents must not be
        /// null here, because it is enumerated directly. CachePath and CacheDatabase keep their
        /// previous values when the source ones are null.
        /// </summary>
        internal static void Replace(IBatch batch, Batch oldBatch)
        {
            oldBatch.UserLockTimeStamp = batch.UserLockTimeStamp;
            oldBatch.WorkerLockTimeStamp = batch.WorkerLockTimeStamp;
            oldBatch.ScheduledDeletion = batch.ScheduledDeletion;
            oldBatch.Id = batch.GUID;
            oldBatch.Name = batch.Name;
            oldBatch.SlaMinutes = batch.SlaMinutes;
            oldBatch.Status = batch.Status;
            oldBatch._ReadOnly = batch.ReadOnly;

            if (batch.CachePath != null)
            {
                oldBatch._CachePath = new CachePath(batch.CachePath);
            }

            if (batch.CacheDatabase != null)
            {
                oldBatch._CacheDatabase = new CacheDatabase(batch.CacheDatabase);
            }

            oldBatch._documents = new List<Document>();

            foreach (Capture.Core.Data.WorkItems.Document item in batch.Documents)
            {
                oldBatch._documents.Add(new Document(item));
            }

            oldBatch._LockedUserToken = batch.LockedUserToken;
            oldBatch._Metadata = new Metadata();

            foreach (var item in ((Capture.Core.Data.WorkItems.Batch)batch).Metadata.Items)
            {
                oldBatch._Metadata.Items.Add(item.Key, new Dictionary<string, string>(item.Value));
            }

            // Activity, ActivityProcess and Role are reset to null when the source has none, so no
            // configuration from the previous state is carried over.
            if (batch.Activity != null)
            {
                oldBatch.Activity = (Activity)((Capture.Core.Data.Configuration.Activity)batch.Activity);
            }
            else
            {
                oldBatch.Activity = null;
            }

            oldBatch._ReadOnly = batch.ReadOnly;

            if (batch.ActivityProcess != null)
            {
                oldBatch.ActivityProcess = (ActivityProcess)((Capture.Core.Data.Configuration.ActivityProcess)batch.ActivityProcess);
            }
            else
            {
                oldBatch.ActivityProcess = null;
            }

            if (batch.Role != null)
            {
                oldBatch.Role = (Role)((Capture.Core.Data.Configuration.Role)batch.Role);
            }
            else
            {
                oldBatch.Role = null;
            }

            oldBatch.ActivityActive = batch.ActivityActive;

            oldBatch.HoldId = batch.HoldId;
            oldBatch.HoldStatus = batch.HoldStatus;
            oldBatch.ScheduledHoldVerification = batch.ScheduledHoldVerification;

            oldBatch.Version = batch.Version;
            oldBatch.LockWorkerChildId = batch.LockedWorkerChildId;
}

        /// <summary>
        /// Builds a new data-layer Batch from an API batch, using cluster to rebind the cache
        /// objects, configuration references and database handle. GUID, BatchID and the document
        /// collection's BatchId all take apiBatch.Id.
        /// </summary>
        internal static IBatch ConvertToIBatch(ICluster cluster, Api.WorkItems.Batch apiBatch)
        {
            var batch = new Capture.Core.Data.WorkItems.Batch();
            batch.WorkerLockTimeStamp = apiBatch.WorkerLockTimeStamp;
            batch.UserLockTimeStamp = apiBatch.UserLockTimeStamp;
            batch.ScheduledDeletion = apiBatch.ScheduledDeletion;
            batch.Name = apiBatch.Name;
            batch.SlaMinutes = apiBatch.SlaMinutes;
            batch.CacheDatabase = new Capture.Core.Data.Configuration.CacheDatabase(cluster, apiBatch.CacheDatabase);
            batch.CachePath = new Capture.Core.Data.Configuration.CachePath(cluster, apiBatch.CachePath);
            batch.CoreDb = new Capture.Core.Data.Access.CoreDB(cluster.ConnectionString);
            batch.GUID = apiBatch.Id;

            if (apiBatch.ActivityProcess != null)
            {
                batch.ActivityProcess = new Capture.Core.Data.Configuration.ActivityProcess(cluster, apiBatch.ActivityProcess);
            }

            if (apiBatch.Role != null)
            {
                batch.Role = Capture.Core.Data.Api.Configuration.Role.ConvertToIRole(cluster, apiBatch.Role);
            }

            // Replaces the CoreDB built from the connection string above, so the returned batch
            // uses the cluster's own CoreDB instance.
            batch.CoreDb = cluster.CoreDB;
            batch.BatchID = apiBatch.Id;
            batch.Status = apiBatch.Status;
            batch.ReadOnly = apiBatch._ReadOnly;
            batch.ActivityActive = apiBatch.ActivityActive;
            batch.Documents = new Capture.Core.Data.WorkItems.DocumentCollection();
            ((Capture.Core.Data.WorkItems.DocumentCollection)batch.Documents).BatchId = apiBatch.Id;
            batch.BatchID = apiBatch.Id;
            // Metadata is keyed by the batch id with WorkItemType.Unknown. Its entries come from
            // the read-only Metadata view. Each value is cast back to IDictionary, which
            // ReadOnlyDictionary implements, so the Dictionary copy constructor accepts it and the
            // new batch gets its own copies.
            batch.Metadata = new Capture.Core.Data.WorkItems.Metadata(apiBatch.Id, WorkItemType.Unknown);

            foreach (var item in apiBatch.Metadata)
            {
                batch.Metadata.Items.Add(item.Key, new Dictionary<string, string>((IDictionary<string, string>)item.Value));
            }

            // Each document is converted with the same cluster and added in list order to the
            // collection tagged with this batch id.
            foreach (Document item in apiBatch.Documents)
            {
                batch.Documents.Add(Document.ConvertToIDocument(cluster, item));
            }

            batch.LockedUserToken = apiBatch.LockedUserToken;

            // Activity is set to null explicitly here, whereas ActivityProcess and Role above are
            // left at the new batch's defaults when they are null.
            if (apiBatch.Activity != null)
            {
                batch.Activity = new Capture.Core.Data.Configuration.Activity(cluster, apiBatch.Activity);
            }
            else
            {
                batch.Activity = null;
            }

            batch.Version = apiBatch.Version;
            batch.HoldId = apiBatch.HoldId;
            batch.HoldStatus = apiBatch.HoldStatus;
            batch.ScheduledHoldVerification = apiBatch.ScheduledHoldVerification;

            batch.LockedWorkerChildId = apiBatch.LockWorkerChildId;

            return batch;
        }
    }
}

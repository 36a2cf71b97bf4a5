/*
 * Batch is a batch work item holding a name, an SLA in minutes, a creation date and its documents.
 * The full constructor draws its values from a cluster. It wraps a randomly chosen active cache
 * database, or a copy of the one supplied. It picks a cache path by weight, assigns the batch
 * GUID, and starts at the first activity of the named activity process. AllPages builds a flat
 * collection of every document's pages on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;
using EVVIVO.Logging.Multicast.Contracts;
using Newtonsoft.Json;
using System.Management.Automation;
using ApiGenerator.Contracts.Objects;
using CaptureCoreData = Capture.Core.Data;
using CachePath = Capture.Core.Data.Configuration.CachePath;
using CacheDatabase = Capture.Core.Data.Configuration.CacheDatabase;
using Random = Capture.Core.Utility.Random;

namespace Capture.Core.Data.WorkItems
{
    [DataContract(IsReference=true)]
    [KnownType(typeof(Batch))]
    public class Batch : WorkItem, IBatch, Contracts.WorkItems.IWorkItem
    {
        public string Name { get; set; }

        public int SlaMinutes { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The getter always reports Batch, and the setter drops any value, so the type cannot be
        /// changed through this property.
        /// </summary>
        public override WorkItemType WorkItemType
        {
            get
            {
                return WorkItemType.Batch;
            }
            set
            {
            }
        }

        public Batch()
        {
        }

        public Batch(ICluster cluster, Guid batchId, string batchName, Guid activityProcessID, int slaMinutes, Contracts.WorkItems.ItemStatus status, CacheDatabase cacheDatabase = null, CachePath cachePath = null, bool activityActive = true)
        {
            Name = batchName;
            SlaMinutes = slaMinutes;

            if (cacheDatabase == null)
            {
                // Only databases flagged Active are candidates for the random pick.
                CacheDatabase = new CacheDatabase(Random.GetRandom(cluster.CacheDatabases
                                                                                            .Where(cdb => cdb.Active)
                                                                                            .ToList()));
            }
            else
            {
                CacheDatabase = new CacheDatabase(cacheDatabase);
            }

            if (CacheDatabase == null)
                throw new Exception("CacheDatabase not found.");

            // Because Cluster has adjusted CachePath weighting the only time we should have 0 CachePath records is when the Cluster
            // was created due to it's parent (installedBy) not physically existing in the database yet.
            List<ICachePath> cachePaths = new List<ICachePath>();
            // Each path is added once per unit of weight, so a path of weight 3 is three times as
            // likely to be drawn as one of weight 1. A path of weight 0 or less is never added.
            foreach (ICachePath c in cluster.CachePaths)
            {
                for (int i = 0; i < c.Weight; i++)
                {
                    cachePaths.Add(c);
                }
            }

            if (cachePath == null)
            {
                // Paths exist but none has a positive weight, so nothing could be drawn. The first
                // cluster path goes through CachePathLogic.Set instead, and the batch's CachePath
                // is built from the returned payload.
                if (cachePaths.Count == 0 && cluster.CachePaths.Count > 0)
                {
                    var result = Capture.Core.Data.Configuration.CachePathLogic.Set(new ApiParameter<ICluster>(cluster), new ApiParameter<Capture.Core.Data.Api.Configuration.CachePath>(new Capture.Core.Data.Api.Configuration.CachePath(cluster.CachePaths.First()))
                       , null, 1, null, null, null, null, null);
                    CachePath = new CachePath(cluster, result.Payload);
                }
                else
                {
                    CachePath = new CachePath(Random.GetRandom(cachePaths));
                }
            }
            else
            {
                // A supplied path is used as it stands, while a supplied database is wrapped in a
                // new CacheDatabase.
                CachePath = cachePath;
            }
            if (CachePath == null)
                throw new Exception("CachePath not found.");

            // Guid.Empty means no ID was given, so a fresh one is generated.
            _guid = (batchId == Guid.Empty) ? Guid.NewGuid() : batchId;

            // Single throws unless exactly one activity process has this ID.
            var details = cluster.ActivityProcesses.Single(ap => ap.ID == activityProcessID);

            if (details.FirstActivity != null)
            {
                Activity = details.FirstActivity;
                // The first activity's definition must match exactly one entry, or Single throws.
                // Role becomes null when no role has that definition's RoleID.
                Role = cluster.Roles.SingleOrDefault(r => r.ID == cluster.ActivityDefinitions.Single(sd => sd.ID.Equals(Activity.DefinitionID))
                                                                                             .RoleID);
                ActivityProcess = details;
            }

            CoreDb = cluster.CoreDB;
            // BatchID copies GUID, so it has to come after _guid is set.
            BatchID = GUID;
            Documents = new Capture.Core.Data.WorkItems.DocumentCollection(this);
            Status = status;
            Version = 1;
            _readOnly = false;
            ActivityActive = activityActive;
        }



        /// <summary>
        /// This constructor takes no cluster, so no cache database, cache path, activity or role is
        /// set, and Version keeps its default.
        /// </summary>
        public Batch(string batchName, Guid guid, DateTime creationDate, Contracts.WorkItems.ItemStatus status, bool activityActive = true)
        {
            Name = batchName;
            CreationDate = creationDate;
            _guid = guid;
            BatchID = GUID;
            Documents = new DocumentCollection(this);
            Status = status;
            ActivityActive = activityActive;
        }

        [DataMember]
        public IDocumentCollection Documents { get; set; }

        [DataMember]
        public IPageCollection AllPages { 
            get
            {
                // A new collection is built on every read, so changes made to it are not kept by
                // the batch. The setter below also ignores any value.
                PageCollection pageCollection = new PageCollection();
                // If the documents is null, then the batch is not being processed correctly
                if (this.Documents != null)
                {
                    // Each element is cast to Document, so a document of another type throws
                    // InvalidCastException.
                    foreach (Document document in Documents)
                    {
                        foreach (Page page in document.Pages)
                        {
                            pageCollection.Add(new Page(page));
                        }
                    }
                }

                return pageCollection;
            }
            set
            { 
            }
        }

        public void Delete()
        {
        }
    }
}

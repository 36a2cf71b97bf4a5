/*
 * Declares the cache database contract: loading batches, optionally across all versions or for one
 * version, fetching a document, saving any work item, deleting a batch, resetting the store and
 * listing a batch's file locations.
 */
using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.Contracts.Access
{
	public interface ICacheDB
	{
        IEnumerable<IBatch> GetBatches(ICluster cluster, Guid batchID, ICoreDB coreDb, ICacheDatabase cacheDatabase, ICachePath cachePath, bool allVersions = false, int? version = null);
        IDocument GetDocument(Guid documentID);
        void Save(IWorkItem workItem);
        void DeleteBatch(Guid guid, int? version = null);
        void ResetCacheDatabase();
        List<string> GetBatchFileLocations(string batchName);
	}
}

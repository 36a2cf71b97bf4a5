/*
 * Stores, lists and purges batches, purging by batch name.
 */
using System.Collections.Generic;

namespace WebCapture.Contracts.Structure
{
    public interface IBatchCache
    {
        List<Batch> GetBatches();
        bool Store(Batch batch);
        bool Purge(string BatchName);
    }
}

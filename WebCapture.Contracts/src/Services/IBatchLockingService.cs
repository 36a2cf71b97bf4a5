/*
 * Batch store access keyed by batch name, with add, persist and remove. GetBatchLock returns a
 * plain object, which fits a C# lock statement.
 */
using System.Collections.Generic;
using WebCapture.Contracts.Structure;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;

namespace WebCapture.Contracts.Services
{
    public interface IBatchLockingService
    {
        object GetBatchLock(string BatchName);
        Batch GetBatch(string BatchName);
        List<Batch> GetAllBatches();
        Batch AddBatch(ScanProfile profile);
        bool PersistBatchChanges(Batch batch);
        bool RemoveBatch(string BatchName);
    }
}

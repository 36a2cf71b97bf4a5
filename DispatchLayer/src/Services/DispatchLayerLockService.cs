using System;
using System.IO;
using System.Threading.Tasks;
using DispatchLayer.Contracts.Domain;
using DispatchLayer.Contracts.Services;
using DispatchLayer.Domain;

namespace DispatchLayer.Services
{
    public class DispatchLayerLockService : IDispatchLayerLockService
    {
        private readonly DispatchLayerSession _session;

        public DispatchLayerLockService(DispatchLayerSession session)
        {
            _session = session;
        }

        public Task<BatchToken> CreateBatch(Guid batchId, string batchName)
        {
            var batchToken = new BatchToken { BatchId = batchId };
            var created = DateTime.UtcNow;

            _session.Locker.RunWithWriteLock(_session.LockName(batchToken), () =>
            {
                Directory.CreateDirectory(_session.WorkingFolder(batchToken));
                _session.Write(_session.ManifestPath(batchToken), new BatchManifest { BatchId = batchId, Name = batchName, Created = created });
                _session.Write(_session.InfoPath(batchToken), new BatchInfo { BatchId = batchId, Name = batchName, Created = created });
            });

            return Task.FromResult(batchToken);
        }
    }
}

/*
 * Keeps an in-memory list of batches, each wrapped with a lock object, alongside a batch cache
 * that stores them. On construction it loads the cached batches; if there are none, it builds one
 * batch from the capture files in the scan directory and stores it. Callers look a batch up by
 * name to get its lock or its data, and can add, persist or remove batches. _structuresLock guards
 * only the list itself, while each batch's own lock is handed out for callers to use.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services
{
    using Batch = WebCapture.Contracts.Structure.Batch;

    public class BatchLockingService : IBatchLockingService
    {
        private readonly IWebCaptureConfiguration _configuration;
        private readonly ILogger _logger;
        private readonly IBatchCache _batchCache;
        private List<BatchLockingStructure> _batchLockingStructures;
        private readonly object _structuresLock = new object();

        public BatchLockingService(IWebCaptureConfiguration configuration, ILogger logger, IBatchCache batchCache)
        {
            _configuration = configuration;
            _logger = logger;
            _batchCache = batchCache;
            LoadBatchesAndSync();
        }

        /// <summary>
        /// Builds a new list from the cache, so calling this again discards the existing
        /// structures.
        /// </summary>
        public void LoadBatchesAndSync()
        {
            var batches = _batchCache.GetBatches();
            // An empty cache always ends up holding exactly one batch. That batch has no documents
            // if the scan directory holds no capture files.
            if (batches.Count == 0)
            {
                var batch = CreateBatchFromScanDirectory();
                _batchCache.Store(batch);
                batches.Add(batch);
            }

            _batchLockingStructures = new List<BatchLockingStructure>();
            foreach (var batch in batches)
            {
                _batchLockingStructures.Add(new BatchLockingStructure(batch));
            }
        }

        private Batch CreateBatchFromScanDirectory()
        {
            var batch = new Batch();
            var files = Directory.EnumerateFiles(_configuration.ScanDirectory, "*" + _configuration.CaptureFilenameExtension);
            if (!files.Any())
            {
                return batch;
            }
            // All capture files go into a single new document.
            var document = new Document { DocumentId = System.Guid.NewGuid() };
            batch.Documents.Add(document);
            foreach (var file in files)
            {
                var fileId = Path.GetFileNameWithoutExtension(file);
                // Files whose names do not parse as a GUID are skipped, and the file name becomes
                // the page image id.
                if (System.Guid.TryParse(fileId, out var imageId))
                {
                    var lastImage = document.Pages.LastOrDefault();
                    // Pages are numbered 1, 2, 3 in the order the directory enumerates the files,
                    // which is not guaranteed to be sorted.
                    var pageOrder = lastImage == null ? 1 : lastImage.PageOrder + 1;
                    var page = new PageImage { Captured = System.DateTime.Now, PageImageId = imageId, PageOrder = pageOrder };
                    document.Pages.Add(page);
                }
            }
            return batch;
        }

        public object GetBatchLock(string batchName)
        {
            var batchLockingStructure = GetBatchLockingStructure(batchName);
            // Returns null when no batch has this name.
            return batchLockingStructure?.BatchLock;
        }

        public Batch GetBatch(string batchName)
        {
            var batchLockingStructure = GetBatchLockingStructure(batchName);
            return batchLockingStructure?.Batch;
        }

        public List<Batch> GetAllBatches()
        {
            lock (_structuresLock)
            {
                return _batchLockingStructures != null && _batchLockingStructures.Count > 0
                  ? _batchLockingStructures.Select(bls => bls.Batch).ToList()
                  : new List<Batch>();
            }
        }

        public Batch AddBatch(ScanProfile profile)
        {
            var batch = new Batch
            {
                Profile = profile
            };
            // The batch is stored in the cache before it becomes visible in the in-memory list.
            _batchCache.Store(batch);
            lock (_structuresLock)
            {
                _batchLockingStructures.Add(new BatchLockingStructure(batch));
            }
            return batch;
        }

        public bool PersistBatchChanges(Batch batch) => _batchCache.Store(batch);

        public bool RemoveBatch(string batchName)
        {
            lock (_structuresLock)
            {
                _batchLockingStructures.Remove(GetBatchLockingStructure(batchName));
            }
            // The cache is purged even when no in-memory batch had this name, and the result
            // reports only the purge.
            return _batchCache.Purge(batchName);
        }

        private BatchLockingStructure GetBatchLockingStructure(string batchName)
        {
            lock (_structuresLock)
            {
                // Names are compared exactly and case-sensitively, and the first match wins if
                // names repeat.
                return _batchLockingStructures.FirstOrDefault(bls => bls.Batch != null && bls.Batch.BatchName == batchName);
            }
        }
    }
}

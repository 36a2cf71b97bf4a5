using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Batch.MAH.Domain.Projections;
using Batch.MAH.Domain.Services;
using DispatchLayer.Contracts.Domain;
using DispatchLayer.Contracts.Services;
using DispatchLayer.Domain;
using Microsoft.Extensions.Logging;

namespace DispatchLayer.Services
{
    /// <summary>
    /// Records a batch's metadata, documents, pages and files in its manifest, and its files in its working folder.
    /// </summary>
    public class DispatchLayerBatchService : IDispatchLayerBatchService
    {
        private readonly DispatchLayerSession _session;
        private readonly ILogger _logger;

        public DispatchLayerBatchService(DispatchLayerSession session)
        {
            _session = session;
            _logger = session.LoggerProvider.CreateLogger(typeof(DispatchLayerBatchService).FullName);
        }

        public Task UpsertBatchMetadata(BatchToken batchToken, List<BatchMetadataParameterValue> metadata)
        {
            _session.UpdateManifest(batchToken, m => Upsert(m.Metadata, metadata));
            return Task.CompletedTask;
        }

        public Task AddDocument(BatchToken batchToken, Guid documentId)
        {
            _session.UpdateManifest(batchToken, m => m.Documents.Add(new DocumentEntry { DocumentId = documentId }));
            return Task.CompletedTask;
        }

        public Task UpsertDocumentMetadata(BatchToken batchToken, Guid documentId, List<BatchMetadataParameterValue> metadata)
        {
            _session.UpdateManifest(batchToken, m => Upsert(Document(m, documentId).Metadata, metadata));
            return Task.CompletedTask;
        }

        public Task AddPage(BatchToken batchToken, Guid documentId, Guid pageId)
        {
            _session.UpdateManifest(batchToken, m => Document(m, documentId).Pages.Add(new PageEntry { PageId = pageId }));
            return Task.CompletedTask;
        }

        public Task UpsertPageMetadata(BatchToken batchToken, Guid documentId, Guid pageId, List<BatchMetadataParameterValue> metadata)
        {
            _session.UpdateManifest(batchToken, m => Upsert(Page(m, documentId, pageId).Metadata, metadata));
            return Task.CompletedTask;
        }

        public Task<StreamToken> MakeStreamAvailableToBatch(BatchToken batchToken, Stream stream)
        {
            var streamToken = new StreamToken { StreamId = Guid.NewGuid() };

            using (var file = File.Create(Path.Combine(_session.WorkingFolder(batchToken), streamToken.StreamId.ToString())))
            {
                stream.CopyTo(file);
            }

            return Task.FromResult(streamToken);
        }

        public Task AddDocumentFile_ByStream(BatchToken batchToken, Guid streamId, Guid documentId, Guid documentFileId, DocumentFileType fileType, string fileName, string mimeType, string connectionStringName)
        {
            _session.UpdateManifest(batchToken, m => Document(m, documentId).Files.Add(new FileEntry
            {
                FileId = documentFileId,
                FileType = fileType.ToString(),
                FileName = fileName,
                MimeType = mimeType,
                Entry = streamId.ToString()
            }));
            return Task.CompletedTask;
        }

        public Task AddPageFile_ByStream(BatchToken batchToken, Guid documentId, Guid pageId, Guid streamId, Guid pageFileId, int version, PageFileType fileType, string fileName, string mimeType, string connectionStringName)
        {
            _session.UpdateManifest(batchToken, m => Page(m, documentId, pageId).Files.Add(new FileEntry
            {
                FileId = pageFileId,
                FileType = fileType.ToString(),
                Version = version,
                FileName = fileName,
                MimeType = mimeType,
                Entry = streamId.ToString()
            }));
            return Task.CompletedTask;
        }

        public Task<bool> RemoveBatch(BatchToken batchToken)
        {
            var lockName = _session.LockName(batchToken);
            var folder = _session.WorkingFolder(batchToken);
            var files = new[] { _session.ContainerPath(batchToken), _session.InfoPath(batchToken) };
            Func<bool> anyLeft = () => Directory.Exists(folder) || files.Any(File.Exists);

            var removed = _session.Locker.RunWithWriteLock(lockName, () =>
            {
                if (!anyLeft())
                    return false;

                try
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                    foreach (var file in files)
                        File.Delete(file);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    _logger.LogWarning(e, "Could not remove batch {BatchId}", batchToken.BatchId);
                }

                return !anyLeft();
            });

            _session.Locker.RemoveLock(lockName);
            return Task.FromResult(removed);
        }

        private static DocumentEntry Document(BatchManifest manifest, Guid documentId)
        {
            return manifest.Documents.First(d => d.DocumentId == documentId);
        }

        private static PageEntry Page(BatchManifest manifest, Guid documentId, Guid pageId)
        {
            return Document(manifest, documentId).Pages.First(p => p.PageId == pageId);
        }

        private static void Upsert(List<BatchMetadataParameterValue> target, IEnumerable<BatchMetadataParameterValue> values)
        {
            foreach (var value in values)
            {
                var existing = target.FirstOrDefault(t => t.Bucket == value.Bucket && t.Key == value.Key);
                if (existing != null)
                    existing.Value = value.Value;
                else
                    target.Add(new BatchMetadataParameterValue { Bucket = value.Bucket, Key = value.Key, Value = value.Value });
            }
        }
    }
}

/*
 * Deletes a document from a batch and then removes the data stored for it. The document is read
 * before DeleteDocument, so its file ids and page image ids are still known afterwards. Each file
 * is purged from the document file cache, and each page image is cleaned up from the image store
 * and both image caches. The reloaded batch is then sent to the requesting instance.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class DocumentDeleteTypedCommandHandler : TypedCommandHandlerBase<DocumentDeleteCommand>
    {
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _store;
        private readonly IDocumentFileCache _documentFileCache;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        private readonly IHostCommunication _host;

        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.DocumentDeleteCommand;
        public DocumentDeleteTypedCommandHandler(IBatchProcessor batchProcessor, IImageStore store,
            IDocumentFileCache documentFileCache, IThumbnailCache thumbnailCache, IPreviewCache previewCache, IHostCommunication host)
        {
            _batchProcessor = batchProcessor;
            _store = store;
            _documentFileCache = documentFileCache;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
            _host = host;
        }

        public override string GetExecutionQueueName(DocumentDeleteCommand command)
        {
            return "BATCHSTRUCTURE";
        }

        public override Task<bool> HandleCommandAsync(DocumentDeleteCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            // Read before the delete so the ids used by the cleanup loops below still come from
            // this document.
            var document = _batchProcessor.GetDocument(command.BatchName, command.DocumentId);
            _batchProcessor.DeleteDocument(command.BatchName, command.DocumentId);

            // A null document, or one with no file ids or no pages, skips the matching cleanup
            // step, and the batch event is still sent.
            if (document?.DocumentFileIds != null && document.DocumentFileIds.Count > 0)
            {
                foreach (var documentFileId in document.DocumentFileIds)
                {
                    _documentFileCache.Purge(documentFileId);
                }
            }

            if (document?.Pages != null && document.Pages.Count > 0)
            {
                foreach (var pageImage in document.Pages)
                {
                    CleanupService.CleanupImage(pageImage.PageImageId, _store, _thumbnailCache, _previewCache);
                }
            }

            var batch = _batchProcessor.GetBatch(command.BatchName);
            var currentBatchEvent = new CurrentWorkingBatchEvent()
            {
                Batch = batch
            };
            _host.SendEvent(currentBatchEvent, command.InstanceId);
            // The result is set only after cleanup and the event, so the returned task completes
            // with true only when all of that has run without throwing.
            tcs.SetResult(true);
            return tcs.Task;
        }
    }
}

/*
 * Copies a document inside a batch together with its stored files and page images. The batch
 * processor first makes the structural copy at TargetDocumentNumber. The handler then reloads the
 * batch and pairs source and target document files by position, rewriting each target file from
 * the source stream. It copies each page image through ImageCacheUtility and finally sends the
 * updated batch to the requesting instance.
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
    public class CopyDocumentTypedCommandHandler : TypedCommandHandlerBase<CopyDocumentCommand>
    {
        private readonly IBatchProcessor _batchProcessor;
        private readonly IHostCommunication _host;
        private readonly IImageStore _store;
        private readonly IDocumentFileCache _documentFileCache;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.CopyDocumentCommand;

        public CopyDocumentTypedCommandHandler(IBatchProcessor batchProcessor, IHostCommunication host,
            IImageStore store, IDocumentFileCache documentFileCache, IThumbnailCache thumbnailCache, IPreviewCache previewCache)
        {
            _batchProcessor = batchProcessor;
            _host = host;
            _store = store;
            _documentFileCache = documentFileCache;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
        }

        public override string GetExecutionQueueName(CopyDocumentCommand command)
        {
            return "BATCHSTRUCTURE";
        }

        public override Task<bool> HandleCommandAsync(CopyDocumentCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            // The result is true before the copy runs; a failure below throws out of this call
            // instead of faulting the returned task.
            tcs.SetResult(true);
            _batchProcessor.CopyDocument(command.BatchName, command.DocumentId, command.TargetDocumentNumber);

            var batch = _batchProcessor.GetBatch(command.BatchName);

            var sourceDocument = batch.Documents.Find(d => d.DocumentId == command.DocumentId);
            // TargetDocumentNumber is a zero-based index into the reloaded document list, so the
            // copy made by CopyDocument is expected at that position; an index outside the list
            // throws.
            var targetDocument = batch.Documents[command.TargetDocumentNumber];

            if (sourceDocument != null && targetDocument != null)
            {
                // Source and target lists are walked with one index, so the target must hold at
                // least as many file ids as the source; file i of the source goes to file i of the
                // target, e.g. three source files fill target files 0, 1 and 2.
                for (int i = 0; i < sourceDocument.DocumentFileIds.Count; i++)
                {
                    var sourceDocumentFileId = sourceDocument.DocumentFileIds[i];
                    var targetDocumentFileId = targetDocument.DocumentFileIds[i];
                    var sourceDocumentFile = _documentFileCache.Retrieve(sourceDocumentFileId);
                    // The source stream is disposed once Store returns.
                    using (var stream = sourceDocumentFile.DocumentStream)
                    {
                        _documentFileCache.Store(targetDocumentFileId, stream, sourceDocumentFile.FileType);
                    }
                }

                for (int i = 0; i < sourceDocument.Pages.Count; i++)
                {
                    var sourcePageImageId = sourceDocument.Pages[i].PageImageId;
                    var targetPageImageId = targetDocument.Pages[i].PageImageId;

                    ImageCacheUtility.CopyImage(_store, _thumbnailCache, _previewCache, sourcePageImageId, targetPageImageId);
                }
            }

            _host.SendEvent(new CurrentWorkingBatchEvent()
            {
                Batch = batch
            }, command.InstanceId);

            return tcs.Task;
        }
    }
}

/*
 * Copies one page to a new position in a target document and copies its stored image data.
 * CopyPage makes the structural copy, and the handler then reloads the source batch and finds the
 * target document there. It takes the page image id at TargetPageNumber and copies the image and
 * its thumbnail and preview cache entries from the command's image id. An ImageCopiedEvent that
 * echoes the command's fields and carries the reloaded batch is sent last.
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
    public class ImageCopyTypedCommandHandler : TypedCommandHandlerBase<ImageCopyCommand>
    {
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _store;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.ImageCopyCommand;

        public ImageCopyTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor,
            IImageStore store, IThumbnailCache thumbnailCache, IPreviewCache previewCache)
        {
            _host = host;
            _batchProcessor = batchProcessor;
            _store = store;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
        }

        public override string GetExecutionQueueName(ImageCopyCommand command)
        {
            return "BATCHSTRUCTURE";
        }

        public override Task<bool> HandleCommandAsync(ImageCopyCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            _batchProcessor.CopyPage(command.SourceBatchName, command.SourceDocumentId, command.ImageId,
                command.TargetDocumentId, command.TargetPageNumber);

            var batch = _batchProcessor.GetBatch(command.SourceBatchName);
            // The target document is looked up in the source batch, so it must belong to that
            // batch; when it is not found no image data is copied, but the event is still sent.
            var targetDocument = batch.Documents.Find(d => d.DocumentId == command.TargetDocumentId);

            if (targetDocument != null)
            {
                var sourcePageImageId = command.ImageId;
                // TargetPageNumber is a zero-based index into the target's pages, e.g. 0 picks the
                // first page.
                var targetPageImageId = targetDocument.Pages[command.TargetPageNumber].PageImageId;

                ImageCacheUtility.CopyImage(_store, _thumbnailCache, _previewCache, sourcePageImageId, targetPageImageId);
            }

            _host.SendEvent(new ImageCopiedEvent()
            {
                ImageId = command.ImageId,
                TargetPageNumber = command.TargetPageNumber,
                Batch = batch,
                SourceBatchName = command.SourceBatchName,
                SourceDocumentId = command.SourceDocumentId,
                TargetDocumentId = command.TargetDocumentId,
            }, command.InstanceId);
            tcs.SetResult(true);
            return tcs.Task;
        }
    }
}

/*
 * Removes a page image. It deletes the image from the store, the thumbnail cache and the preview
 * cache, removes the page from its document, and then tells the requesting client both that the
 * image is gone and what the batch now looks like. The steps run synchronously, so the returned
 * task is already complete.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class ImageDeleteTypedCommandHandler : TypedCommandHandlerBase<ImageDeleteCommand>
    {
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _store;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        private readonly IHostCommunication _host;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.ImageDeleteCommand;

        public ImageDeleteTypedCommandHandler(
            IBatchProcessor batchProcessor,
            IImageStore store,
            IThumbnailCache thumbnailCache,
            IPreviewCache previewCache,
            IHostCommunication host)
        {
            _batchProcessor = batchProcessor;
            _store = store;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
            _host = host;
        }

        public override string GetExecutionQueueName(ImageDeleteCommand command)
        {
            return WebCaptureQueue.BATCHSTRUCTURE.ToString();
        }

        public override Task<bool> HandleCommandAsync(ImageDeleteCommand command)
        {
            // The result is set to true before any work runs, so a failure in the steps below is
            // thrown from this call rather than reported as false.
            var tcs = new TaskCompletionSource<bool>();

            //Set our completion status to true - we have validated that we succesfully added our job
            tcs.SetResult(true);

            // Clean up the image
            CleanupService.CleanupImage(command.ImageId, _store, _thumbnailCache, _previewCache);

            // The page is removed after its image data is cleaned up, and the batch is read only
            // afterwards so that the event reflects the removal.
            _batchProcessor.DeletePage(command.BatchName, command.DocumentId, command.ImageId);

            var batch = _batchProcessor.GetBatch(command.BatchName);
            var updatedBatchEvent = new CurrentWorkingBatchEvent {
                Batch = batch
            };

            var imageDeletedEvent = new ImageDeletedEvent
            {
                BatchName = command.BatchName,
                DocumentId = command.DocumentId,
                ImageId = command.ImageId
            };

            // The deletion event goes out before the refreshed batch, so the client receives the
            // specific change first.
            _host.SendEvent(imageDeletedEvent, command.InstanceId);
            _host.SendEvent(updatedBatchEvent, command.InstanceId);
            
            return tcs.Task;
        }
    }
}

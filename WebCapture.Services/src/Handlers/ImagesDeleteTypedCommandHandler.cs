/*
 * Removes a set of pages from one document of a batch and then deletes each page's stored image,
 * thumbnail and preview. HandleCommandAsync first updates the batch structure through the batch
 * processor, then cleans up each image id, then reads the batch back so the events sent to the
 * host describe the state after the deletion. It is queued under BATCHSTRUCTURE, the same queue
 * name the add, delete-batch, move and stop handlers in this namespace return.
 */
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using EVVIVO.Logging.Contracts;
using System.Threading.Tasks;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Events;

namespace WebCapture.Services.Handlers
{
    public class ImagesDeleteTypedCommandHandler : TypedCommandHandlerBase<DeleteImagesCommand>
    {
        #region Readonly Fields
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _store;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;

        private readonly IHostCommunication _host;
        #endregion Readonly Fields

        #region Public Constructors

        public ImagesDeleteTypedCommandHandler(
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

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.DeleteImagesCommand;

        #endregion Properties

            #region Public Methods

        /// <summary>
        /// This method determines what queue the delete images command should be added to.
        /// </summary>
        /// <param name="command">The DeleteImagesCommand</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(DeleteImagesCommand command) => "BATCHSTRUCTURE";

        /// <summary>
        /// Deletes images from the batch.
        /// </summary>
        /// <param name="command">The DeleteImagesCommand</param>
        /// <returns>A boolean</returns>
        public override Task<bool> HandleCommandAsync(DeleteImagesCommand command)
        {
            var retValue = new TaskCompletionSource<bool>();
            // The result is fixed to true before any work, so the returned task is already
            // complete; an exception from the processor or a cache escapes the call itself instead
            // of faulting the task.
            retValue.SetResult(true);
            // A null or empty id list changes nothing and sends no event, yet still reports true.
            if (command.ImageIds != null && command.ImageIds.Length != 0)
            {
                _batchProcessor.DeletePages(command.BatchName, command.DocumentId, command.ImageIds);
                foreach (var image in command.ImageIds)
                {
                    CleanupService.CleanupImage(image, _store, _thumbnailCache, _previewCache);
                }
                var batch = _batchProcessor.GetBatch(command.BatchName);
                var evt = new CurrentWorkingBatchEvent { Batch = batch };
                // ImagesDeletedEvent reaches the host before CurrentWorkingBatchEvent, and both go
                // to the instance that sent the command.
                var imagesDeleted = new ImagesDeletedEvent { BatchName = command.BatchName, DocumentId = command.DocumentId, ImageIds = command.ImageIds };
                _host.SendEvent(imagesDeleted, command.InstanceId);
                _host.SendEvent(evt, command.InstanceId);
            }

            return retValue.Task;
        }

        #endregion Public Methods
    }
}

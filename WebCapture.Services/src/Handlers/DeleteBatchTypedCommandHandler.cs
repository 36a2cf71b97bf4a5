using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using EVVIVO.Logging.Contracts;
using System.Threading.Tasks;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;

namespace WebCapture.Services.Handlers
{
    public class DeleteBatchTypedCommandHandler : TypedCommandHandlerBase<DeleteBatchCommand>
    {
        #region Readonly Fields

        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _store;
        private readonly IDocumentFileCache _documentFileCache;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        #endregion Readonly Fields

        #region Public Constructors

        public DeleteBatchTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor, IImageStore store, IDocumentFileCache documentFileCache, IThumbnailCache thumbnailCache,IPreviewCache previewCache)
        {
            _host = host;
            _batchProcessor = batchProcessor;
            _store = store;
            _documentFileCache = documentFileCache;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.DeleteBatchCommand;

        #endregion Properties

            #region Public Methods

        /// <summary>
        /// This method determines what queue the delete batch command should be added to.
        /// </summary>
        /// <param name="command">The DeleteBatchCommand</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(DeleteBatchCommand command) => "BATCHSTRUCTURE";

        /// <summary>
        /// Deletes the batch.
        /// </summary>
        /// <param name="command">The DeleteBatchCommand</param>
        /// <returns>Whether it was successful or not.</returns>
        public override Task<bool> HandleCommandAsync(DeleteBatchCommand command)
        {
            // Prepare for task based async by setting up a task completionSource
            var retValue = new TaskCompletionSource<bool>();
            retValue.SetResult(true);
            CleanupService.CleanupBatch(_batchProcessor.GetBatch(command.BatchName), _batchProcessor, _store, _documentFileCache, _thumbnailCache, _previewCache);
            _host.SendEvent(new GetAllBatchesEvent { Batches = _batchProcessor.GetAllBatches() }, command.InstanceId);

            return retValue.Task;
        }

        #endregion Public Methods
    }
}

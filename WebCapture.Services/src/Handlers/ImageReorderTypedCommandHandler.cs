/*
 * Moves a page image either to a new position in its own document or into another document at a
 * given page number. It then sends the client an ImageReorderedEvent, and the batch in that event
 * is read after the move, so it shows the new structure. Both documents are addressed through the
 * source batch name, so every move stays within one batch. The work runs synchronously and the
 * task is complete on return.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class ImageReorderTypedCommandHandler : TypedCommandHandlerBase<ImageReorderCommand>
    {
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.ImageReorderCommand;

        public ImageReorderTypedCommandHandler(
            IHostCommunication host,
            IBatchProcessor batchProcessor)
        {
            _host = host;
            _batchProcessor = batchProcessor;
        }

        public override string GetExecutionQueueName(ImageReorderCommand command)
        {
            // Shares the BATCHSTRUCTURE queue name with the other handlers that edit or resend
            // batch structure.
            return WebCaptureQueue.BATCHSTRUCTURE.ToString();
        }

        public override Task<bool> HandleCommandAsync(ImageReorderCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            // The same source and target document selects a reorder within the document; any other
            // pair moves the page across documents, and TargetPageNumber is used in both cases.
            if (command.SourceDocumentId == command.TargetDocumentId)
            {
                // Move Within Same Document
                _batchProcessor.MovePageToIndex(command.SourceBatchName, 
                                                command.SourceDocumentId, 
                                                command.ImageId, 
                                                command.TargetPageNumber);
            }
            else
            {
                // Move To New Document By Index
                _batchProcessor.MovePageToDocument(  command.SourceBatchName, 
                                                     command.SourceDocumentId,
                                                     command.ImageId,
                                                     command.TargetDocumentId, 
                                                     command.TargetPageNumber);
            }

            // Send back the event to client for OK to update view model
            _host.SendEvent(new ImageReorderedEvent
            {
                ImageId = command.ImageId,
                TargetPageNumber = command.TargetPageNumber,
                Batch = _batchProcessor.GetBatch(command.SourceBatchName),
                SourceBatchName = command.SourceBatchName,
                SourceDocumentId = command.SourceDocumentId,
                TargetDocumentId = command.TargetDocumentId
            }, command.InstanceId);

            // True is set only after the move and the event send return; an exception from either
            // is thrown from this call, and no task is returned.
            tcs.SetResult(true);

            return tcs.Task;
        }
    }
}

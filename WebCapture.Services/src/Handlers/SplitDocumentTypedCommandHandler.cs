/*
 * Asks the batch processor to split a document at a page, passing the command's content type id
 * and metadata, then sends the reloaded batch to the requesting instance as the current working
 * batch.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class SplitDocumentTypedCommandHandler : TypedCommandHandlerBase<SplitDocumentCommand>
    {
        private readonly IBatchProcessor _batchProcessor;
        private readonly IHostCommunication _host;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.SplitDocumentCommand;

        public SplitDocumentTypedCommandHandler(IBatchProcessor batchProcessor, IHostCommunication host)
        {
            _batchProcessor = batchProcessor;
            _host = host;
        }

        public override string GetExecutionQueueName(SplitDocumentCommand command)
        {
            return "BATCHSTRUCTURE";
        }

        public override Task<bool> HandleCommandAsync(SplitDocumentCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            // True is set before SplitDocument runs, so the returned task reports success before
            // the split has happened; a failure throws out of this call directly.
            tcs.SetResult(true);

            _batchProcessor.SplitDocument(command.BatchName, command.DocumentId, command.PageId, command.ContentTypeId, command.Metadata);
            _host.SendEvent(new CurrentWorkingBatchEvent() { Batch = _batchProcessor.GetBatch(command.BatchName) }, command.InstanceId);
            return tcs.Task;
        }
    }
}

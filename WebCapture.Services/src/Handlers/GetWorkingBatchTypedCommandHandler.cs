/*
 * Sends the named batch's current structure to the requesting client instance as a
 * CurrentWorkingBatchEvent and completes synchronously with true.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class GetWorkingBatchTypedCommandHandler : TypedCommandHandlerBase<GetWorkingBatchCommand>
    {
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;

        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetWorkingBatchCommand;

        public GetWorkingBatchTypedCommandHandler(
            IHostCommunication host,
            IBatchProcessor batchProcessor)
        {
            _host = host;
            _batchProcessor = batchProcessor;
        }

        public override string GetExecutionQueueName(GetWorkingBatchCommand command)
        {
            // Runs on the BATCHINFORMATION queue, apart from the BATCHSTRUCTURE queue named by the
            // delete, reorder, metadata and sync handlers.
            return WebCaptureQueue.BATCHINFORMATION.ToString();
        }

        public override Task<bool> HandleCommandAsync(GetWorkingBatchCommand command)
        {
            // The task is already complete when returned; an exception from GetBatch or SendEvent
            // is thrown from this call instead of giving false.
            var tcs = new TaskCompletionSource<bool>();
            var batch = _batchProcessor.GetBatch(command.BatchName);

            _host.SendEvent(new CurrentWorkingBatchEvent {
                Batch = batch
            }, command.InstanceId);

            tcs.SetResult(true);

            return tcs.Task;
        }
    }
}

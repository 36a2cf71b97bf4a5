/*
 * Answers a request for every batch by sending the batch processor's full list to the requesting
 * instance in a GetAllBatchesEvent. It uses the "BATCHINFORMATION" queue name, unlike the handlers
 * in this folder that change batch structure.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class GetAllBatchesTypedCommandHandler : TypedCommandHandlerBase<GetAllBatchesCommand>
    {
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetAllBatchesCommand;
        public GetAllBatchesTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor)
        {
            _host = host;
            _batchProcessor = batchProcessor;
        }

        public override string GetExecutionQueueName(GetAllBatchesCommand command)
        {
            return "BATCHINFORMATION";
        }

        public override Task<bool> HandleCommandAsync(GetAllBatchesCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            // True is set before the lookup, so the returned task is already complete and any
            // exception from the lookup or the send leaves this call directly.
            tcs.SetResult(true);
            var batches = _batchProcessor.GetAllBatches();

            _host.SendEvent(new GetAllBatchesEvent { Batches = batches }, command.InstanceId);

            return tcs.Task;
        }
    }
}

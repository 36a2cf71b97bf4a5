/*
 * Sends the named batch's current structure back to the requesting client instance as a
 * CurrentWorkingBatchEvent. It does the same work as the working-batch handler but names the
 * BATCHSTRUCTURE queue, which the delete, reorder and metadata handlers also use, instead of
 * BATCHINFORMATION.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
  public class SyncBatchTypedCommandHandler : TypedCommandHandlerBase<SyncBatchCommand>
    {
        private readonly IHostCommunication _host;
  

        private readonly IBatchProcessor _batchProcessor;
        private readonly IWebCaptureConfiguration _configuration;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.SyncBatchCommand;

        public SyncBatchTypedCommandHandler(IHostCommunication host,
            IBatchProcessor batchProcessor, 
            IWebCaptureConfiguration configuration)
        {
            _host = host;
            _batchProcessor = batchProcessor;
            _configuration = configuration;
         
        }

        public override string GetExecutionQueueName(SyncBatchCommand command)
        {
            return WebCaptureQueue.BATCHSTRUCTURE.ToString();
        }

        public override Task<bool> HandleCommandAsync(SyncBatchCommand command)
        {
            // True is set before the batch is read, so an exception from GetBatch or SendEvent is
            // thrown from this call.
            var tcs = new TaskCompletionSource<bool>();

            // Validate that the job was queued successfully - 
            // just return back the object because it has all the
            // data populated that our current batch view will need
            tcs.SetResult(true);

            var batch = _batchProcessor.GetBatch(command.BatchName);

            _host.SendEvent(new CurrentWorkingBatchEvent
            {
                Batch = batch
            }, command.InstanceId);

            return tcs.Task;
        }
    }
}

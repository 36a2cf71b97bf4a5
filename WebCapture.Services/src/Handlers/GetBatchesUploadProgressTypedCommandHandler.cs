/*
 * Answers a request for batch upload progress by reading the current progress from the release
 * service, sending it as an event to the requesting instance, and returning an already completed
 * task.
 */
using EVVIVO.Logging.Contracts;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class GetBatchesUploadProgressTypedCommandHandler : TypedCommandHandlerBase<GetBatchesUploadProgressCommand>
    {
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IBatchReleaseService _batchReleaseService;
        private readonly ILogger _logger;

        public GetBatchesUploadProgressTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor, IBatchReleaseService batchReleaseService, ILogger logger)
        {
            _host = host;
            _batchProcessor = batchProcessor;
            _batchReleaseService = batchReleaseService;
            _logger = logger;
        }

        public override WebCaptureCommand CommandHandled => WebCaptureCommand.GetBatchesUploadProgressCommand;

        /// <summary>
        /// Every command of this type is given the same named queue, whatever its contents.
        /// </summary>
        public override string GetExecutionQueueName(GetBatchesUploadProgressCommand command)
        {
            return "BATCHINFORMATION";
        }

        public override Task<bool> HandleCommandAsync(GetBatchesUploadProgressCommand command)
        {
            // The result is set before the event is sent, so the task is already complete; an
            // exception from SendEvent is thrown directly to the caller rather than through the
            // task.
            var tcs = new TaskCompletionSource<bool>();
            tcs.SetResult(true);

            // The reply is addressed by the command's InstanceId, so it goes back to the instance
            // that asked.
            this._host.SendEvent(new GetBatchesUploadProgressEvent { BatchesUploadProgress = this._batchReleaseService.GetUploadProgress() }, command.InstanceId);

            return tcs.Task;
        }
    }
}

/*
 * Releases a batch to the target described in the command, one release at a time through this
 * handler. A missing batch is logged and reported as false. Otherwise the semaphore is taken and
 * the release service is asked whether the batch is already being released. Depending on the
 * answer, either the release is awaited or a BatchReleaseInProgressFailedEvent is sent.
 */
using System.Threading;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class ReleaseBatchTypedCommandHandler : TypedCommandHandlerBase<ReleaseBatchCommand>
    {
        private readonly IBatchProcessor _batchProcessor;
        private readonly IBatchReleaseService _batchReleaseService;
        internal readonly IHostCommunication _host;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds one slot, so a second release command waits here until the first has finished
        /// ReleaseBatch and released the lock.
        /// </summary>
        private SemaphoreSlim releaseLock = new SemaphoreSlim(1);
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.ReleaseBatchCommand;


        public ReleaseBatchTypedCommandHandler(IBatchProcessor batchProcessor, IBatchReleaseService batchReleaseService, IHostCommunication host, ILogger logger)
        {
            _batchProcessor = batchProcessor;
            _batchReleaseService = batchReleaseService;
            _host = host;
            _logger = logger;
        }

        public override string GetExecutionQueueName(ReleaseBatchCommand command)
        {
            return "BATCHSTRUCTURE";
        }

        public override async Task<bool> HandleCommandAsync(ReleaseBatchCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            var batch = _batchProcessor.GetBatch(command.BatchName);
            if (batch != null)
            {
                await releaseLock.WaitAsync();
                try
                {
                    // Checked while holding the lock, so the check and the start of a release
                    // cannot interleave with another command in this handler.
                    if (!_batchReleaseService.BatchReleasing(command.BatchName))
                    {
                        await _batchReleaseService.ReleaseBatch(batch, command.InstanceId, command.ReleaseTarget, command.MTOMServiceURL, command.AppsUri,
                            command.AppsKLPBUploadToken, command.BindingInformation, command.Username, command.UserToken, command.ProcessName);
                        tcs.SetResult(true);
                    }
                    else
                    {
                        _host.SendEvent(new BatchReleaseInProgressFailedEvent(), command.InstanceId);
                        tcs.SetResult(false);
                    }
                }
                finally
                {
                    // Released in finally so an exception from the release service does not leave
                    // later release commands waiting.
                    releaseLock.Release();
                }
            }
            else
            {
                _logger.Error("Failed to retrieve batch for release.");
                tcs.SetResult(false);
            }
            // On every path that reaches this line tcs has already been completed, so this await
            // returns its value at once.
            return await tcs.Task;
        }
    }
}

using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using EVVIVO.Logging.Contracts;
using System.Threading.Tasks;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts.Services;

namespace WebCapture.Services.Handlers
{
    public class StopBatchTypedCommandHandler : TypedCommandHandlerBase<StopBatchCommand>
    {
        #region Readonly Fields

        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IBatchReleaseService _batchReleaseService;

        #endregion Readonly Fields

        #region Public Constructors

        public StopBatchTypedCommandHandler(IHostCommunication host,
            IBatchProcessor batchProcessor,
            IBatchReleaseService batchReleaseService)
        {
            _host = host;
            _batchProcessor = batchProcessor;
            _batchReleaseService = batchReleaseService;
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.StopBatchCommand;

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// This method determines what queue the stop batch command should be added to
        /// </summary>
        /// <param name="command">The StopBatchCommand</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(StopBatchCommand command) => "BATCHSTRUCTURE";

        /// <summary>
        /// Runs the stop batch command
        /// </summary>
        /// <param name="command">The StopBatchCommand</param>
        /// <returns>Whether it was successful or not.</returns>
        public override Task<bool> HandleCommandAsync(StopBatchCommand command)
        {
            // Prepare for task based async by setting up a task completionSource
            var retValue = new TaskCompletionSource<bool>();
            retValue.SetResult(true);

            _batchReleaseService.StopBatch(command.BatchName, command.MTOMServiceURL, command.BindingInformation);

            return retValue.Task;
        }


        #endregion Public Methods
    }
}

using WebCapture.Contracts.Commands;
using WebCapture.Contracts;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using System.Threading.Tasks;

namespace WebCapture.Services.Handlers
{
    public class OpenBatchTypedCommandHandler : TypedCommandHandlerBase<OpenBatchCommand>
    {
        #region Readonly Fields

        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;

        #endregion Readonly Fields
           
        #region Public Constructors

        public OpenBatchTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor)
        {
            _host = host;
            _batchProcessor = batchProcessor;
        }

        #endregion Public Constructors
    
        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.OpenBatchCommand;

        #endregion Properties
    
        #region Public Methods

        /// <summary>
        /// This method determines what queue the open batch command should be added to.
        /// </summary>
        /// <param name="command">The OpenBatchCommand</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(OpenBatchCommand command) => "BATCHINFORMATION";

        /// <summary>
        /// Opens the batch and sends it to the host as the current working batch.
        /// </summary>
        /// <param name="command">The OpenBatchCommand</param>
        /// <returns>Whether it was successful or not.</returns>
        public override Task<bool> HandleCommandAsync(OpenBatchCommand command)
        {
            var retValue = new TaskCompletionSource<bool>();
            retValue.SetResult(true);
            _host.SendEvent(new CurrentWorkingBatchEvent { Batch = _batchProcessor.GetBatch(command.BatchName) }, command.InstanceId);

            return retValue.Task;
        }

        #endregion Public Methods
    }
}

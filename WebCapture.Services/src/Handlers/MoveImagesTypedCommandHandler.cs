using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;

namespace WebCapture.Services.Handlers
{
    public class MoveImagesTypedCommandHandler : TypedCommandHandlerBase<MoveImagesCommand>
    {
        #region Readonly Fields
    
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;

        #endregion Readonly Fields

        #region Public Constructors

        public MoveImagesTypedCommandHandler(
            IHostCommunication host,
            IBatchProcessor batchProcessor)
        {
            _host = host;
            _batchProcessor = batchProcessor;
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.MoveImagesCommand;

        #endregion Properties

            #region Public Methods

        /// <summary>
        /// This method determines what queue the move images command should be added to.
        /// </summary>
        /// <param name="command">The MoveImagesCommand.</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(MoveImagesCommand command) => "BATCHSTRUCTURE";

        /// <summary>
        /// Moves the selected pages to the target document.
        /// </summary>
        /// <param name="command">The MoveImagesCommand.</param>
        /// <returns>A boolean</returns>
        public override Task<bool> HandleCommandAsync(MoveImagesCommand command)
        {
            var retValue = new TaskCompletionSource<bool>();

            _batchProcessor.MovePagesToDocument(command.SourceBatchName, command.SourceDocumentId, command.SourceImageIds, command.TargetDocumentId, command.TargetPageNumber);
            _host.SendEvent(new CurrentWorkingBatchEvent { Batch = _batchProcessor.GetBatch(command.SourceBatchName) }, command.InstanceId);

            retValue.SetResult(true);
            return retValue.Task;
        }

        #endregion Public Methods
    }
}

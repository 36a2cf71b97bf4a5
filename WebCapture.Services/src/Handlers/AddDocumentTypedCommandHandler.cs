using System;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
using System.Threading.Tasks;

namespace WebCapture.Services.Handlers
{
    public class AddDocumentTypedCommandHandler : TypedCommandHandlerBase<AddDocumentCommand>
    {
        #region Readonly Fields

        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;

        #endregion Readonly Fields

        #region Public Constructors

        public AddDocumentTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor)
        {
            _host = host;
            _batchProcessor = batchProcessor;
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.AddDocumentCommand;

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// This method determines what queue the add document command should be added to.
        /// </summary>
        /// <param name="command">The AddDocumentCommand.</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(AddDocumentCommand command) => "BATCHSTRUCTURE";

        /// <summary>
        /// Adds a document to the current batch
        /// </summary>
        /// <param name="command">The AddDocumentCommand.</param>
        /// <returns>A boolean</returns>
        public override Task<bool> HandleCommandAsync(AddDocumentCommand command)
        {
            var retValue = new TaskCompletionSource<bool>();
            retValue.SetResult(true);

            _batchProcessor.PushDocument(command.BatchName, Guid.NewGuid(), command.ContentTypeId);

            var batch = _batchProcessor.GetBatch(command.BatchName);

            _host.SendEvent(new CurrentWorkingBatchEvent { Batch = batch }, command.InstanceId);

            return retValue.Task;
        }

        #endregion Public Methods
    }
}

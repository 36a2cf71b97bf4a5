/*
 * Saves a document's content type and metadata and marks the document as indexed. Before saving,
 * it merges four reserved fields into the client's metadata: document type, indexing user, UTC
 * index time and station name. The metadata sent back in SetDocumentMetadataEvent is the value
 * that SetDocumentMetadata returns, not the raw command input, and MarkedAsIndexed is sent as true
 * to match updateMarkedAsIndex.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class SetDocumentMetadataTypedCommandHandler : TypedCommandHandlerBase<SetDocumentMetadataCommand>
    {
        private readonly IBatchProcessor _batchProcessor;
        private readonly IHostCommunication _host;

        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.SetDocumentMetadataCommand;

        public SetDocumentMetadataTypedCommandHandler(
            IBatchProcessor batchProcessor,
            IHostCommunication host)
        {
            _batchProcessor = batchProcessor;
            _host = host;
        }

        public override string GetExecutionQueueName(SetDocumentMetadataCommand command)
        {
            // Runs on BATCHSTRUCTURE with the other handlers that change a batch.
            return WebCaptureQueue.BATCHSTRUCTURE.ToString();
        }

        public override Task<bool> HandleCommandAsync(SetDocumentMetadataCommand command)
        {
            // True is set before the work runs, so any later failure is thrown from this call
            // instead of giving false.
            var tcs = new TaskCompletionSource<bool>();   

            // Set our completion status to true - 
            // we have validated that we successfully added our job
            tcs.SetResult(true);

            // Inject our reserved metadata fields to set a known NAME, VALUE
            var metadata = _batchProcessor.SetDocumentMetadata(
                command.BatchName,
                command.DocumentId,
                command.ContentTypeId,
                MetadataUtility.AppendOverrideMetadata(
                    currentMetadata: command.Metadata,
                    overrideMetadata: GetIndexReservedMetadata(command.ContentTypeDisplayName, command.IndexUser), false
                    ),
                preserveOnlyReservedWords: true,
                updateMarkedAsIndex: true);

            // Send our event of set document metadata
            _host.SendEvent(new SetDocumentMetadataEvent
            {
                BatchName = command.BatchName,
                DocumentId = command.DocumentId,
                ContentTypeId = command.ContentTypeId,
                Metadata = metadata,
                MarkedAsIndexed = true
            }, command.InstanceId);

            return tcs.Task;
        }

        /// <summary>
        /// Every field is built with true as its third argument. IndexDate holds the current UTC
        /// time in the round-trip "o" format, and IndexStation holds the name of the machine
        /// running this handler, so both are fixed at the moment the command is handled.
        /// </summary>
        private List<MetadataField> GetIndexReservedMetadata(string contentTypeDisplayName, string username)
        {
            return new List<MetadataField>
            {
                new MetadataField("DocType", contentTypeDisplayName, true),
                new MetadataField("IndexUser", username, true),
                new MetadataField("IndexDate", DateTime.UtcNow.ToString("o"), true),
                new MetadataField("IndexStation", Environment.MachineName, true)                
            };
        }

    }
}

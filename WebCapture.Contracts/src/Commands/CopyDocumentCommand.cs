/*
 * Message asking to copy a document, found by batch name and DocumentId, to TargetDocumentNumber;
 * these fields match the parameters of IBatchProcessor.CopyDocument.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class CopyDocumentCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public string BatchName { get; set; }
        public Guid DocumentId { get; set; }
        public int TargetDocumentNumber { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.CopyDocumentCommand;
    }
}

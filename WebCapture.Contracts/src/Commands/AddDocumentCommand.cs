/*
 * Message asking for a new document in the named batch, with an optional ContentTypeId string;
 * Command is preset to AddDocumentCommand.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class AddDocumentCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public string BatchName { get; set; }
        public string ContentTypeId { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.AddDocumentCommand;
    }
}

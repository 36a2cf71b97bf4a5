/*
 * Requests opening a previously exported document of a batch. OpenFile is a plain flag passed
 * along. Command is preset to OpenExportedDocumentCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class OpenExportedDocumentCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public string BatchName { set; get; }

      public Guid DocumentId { set; get; }

      public bool OpenFile { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.OpenExportedDocumentCommand;
   }
}

/*
 * Requests export of one document from a named batch. Command starts as ExportDocumentCommand
 * without being set.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class ExportDocumentCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public string BatchName { set; get; }

      public Guid DocumentId { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.ExportDocumentCommand;
   }
}

/*
 * Requests moving the images in SourceImageIds from one document of a named batch into
 * TargetDocumentId at TargetPageNumber. Command is preset to MoveImagesCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class MoveImagesCommand : ICommand
   {
      public Guid InstanceId { get; set; }
      public Guid[] SourceImageIds { set; get; }
      public string SourceBatchName { get; set; }
      public Guid SourceDocumentId { set; get; }
      public Guid TargetDocumentId { set; get; }
      public int TargetPageNumber { set; get; }
      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.MoveImagesCommand;
   }
}

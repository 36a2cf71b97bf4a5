/*
 * Requests deletion of several images, listed in ImageIds, from one document of a named batch.
 * Command is preset to DeleteImagesCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class DeleteImagesCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public string BatchName { set; get; }

      public Guid DocumentId { set; get; }

      public Guid[] ImageIds { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.DeleteImagesCommand;
   }
}

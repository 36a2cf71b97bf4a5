/*
 * Request that carries only an instance id. Command is preset to GetPageRemovalSettingsCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class GetPageRemovalSettingsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.GetPageRemovalSettingsCommand;
   }
}

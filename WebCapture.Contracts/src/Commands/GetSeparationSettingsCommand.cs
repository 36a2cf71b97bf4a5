/*
 * Request that carries only an instance id. Command is preset to GetSeparationSettingsCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class GetSeparationSettingsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.GetSeparationSettingsCommand;
   }
}

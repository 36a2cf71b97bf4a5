/*
 * Request that carries only an instance id. Command is preset to GetPopulationSettingsCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class GetPopulationSettingsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.GetPopulationSettingsCommand;
   }
}

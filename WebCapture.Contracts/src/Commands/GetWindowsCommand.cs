/*
 * Request that carries only an instance id. Command is preset to GetWindowsCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class GetWindowsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.GetWindowsCommand;
   }
}

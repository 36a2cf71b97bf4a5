/*
 * Request that carries only an instance id. Command is preset to GetBarcodeDetectionsCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;

   public class GetBarcodeDetectionsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.GetBarcodeDetectionsCommand;
   }
}

/*
 * Carries barcode detection configurations for an instance. Its Command default,
 * SetBarcodeDetectionsCommand, is shared with SetBarcodeDetectionConfigurationsCommand.
 */
namespace WebCapture.Contracts.Commands
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;

   public class SetBarcodeDetectionsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public BarcodeDetectionConfigurations BarcodeDetections { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.SetBarcodeDetectionsCommand;
   }
}

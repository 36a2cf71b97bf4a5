/*
 * Carries a full set of barcode detection configurations for an instance. Its Command default is
 * SetBarcodeDetectionsCommand, the same value SetBarcodeDetectionsCommand uses.
 */
namespace WebCapture.Contracts.Commands
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;

   public class SetBarcodeDetectionConfigurationsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public BarcodeDetectionConfigurations Configurations { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.SetBarcodeDetectionsCommand;
   }
}

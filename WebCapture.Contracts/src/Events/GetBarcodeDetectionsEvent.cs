/*
 * Answers a barcode detection query with the instance's BarcodeDetectionConfigurations. EventId is
 * preset to GetBarcodeDetections.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;

   public class GetBarcodeDetectionsEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public BarcodeDetectionConfigurations BarcodeDetections { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetBarcodeDetections;
   }
}

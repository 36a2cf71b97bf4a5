/*
 * Returns the list of available scanners, each as ScannerInformation, for an instance. EventId is
 * preset to GetAvailableScanners.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using System.Collections.Generic;
   using EVVIVO.ScanHost.Contracts;

   public class GetAvailableScannersEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public List<ScannerInformation> Scanners { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetAvailableScanners;
   }
}

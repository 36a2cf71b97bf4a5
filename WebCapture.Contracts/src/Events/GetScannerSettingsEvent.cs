/*
 * Answers a scanner settings query with the instance's ScannerSettings. EventId is preset to
 * GetScannerSettings.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration;

   public class GetScannerSettingsEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public ScannerSettings ScannerSettings { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetScannerSettings;
   }
}

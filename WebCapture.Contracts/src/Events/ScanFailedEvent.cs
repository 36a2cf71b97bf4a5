/*
 * Signals that a scan failed for an instance; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ScanFailedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ScanFailed;
   }
}

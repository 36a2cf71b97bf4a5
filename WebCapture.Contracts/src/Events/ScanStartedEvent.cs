/*
 * Signals that a scan has started for an instance; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ScanStartedEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ScanStarted;
   }
}

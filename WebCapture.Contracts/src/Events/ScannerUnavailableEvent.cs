/*
 * Signals that no scanner is available to an instance; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ScannerUnavailableEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ScannerUnavailable;
   }
}

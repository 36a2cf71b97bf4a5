/*
 * Signals that a batch release failed for an instance; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class BatchReleaseFailedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.BatchReleaseFailed;
   }
}

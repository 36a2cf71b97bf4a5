/*
 * Signals a failure during an in-progress batch release; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class BatchReleaseInProgressFailedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.BatchReleaseInProgressFailed;
   }
}

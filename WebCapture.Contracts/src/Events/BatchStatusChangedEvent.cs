/*
 * Carries the full Batch whose status changed for an instance. EventId is preset to
 * BatchStatusChangedEvent.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using WebCapture.Contracts.Structure;

   public class BatchStatusChangedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public Batch Batch { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.BatchStatusChangedEvent;
   }
}

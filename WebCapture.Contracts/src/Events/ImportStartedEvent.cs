/*
 * Signals that an import has started for an instance; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ImportStartedEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImportStarted;
   }
}

/*
 * Signals that an import failed for an instance; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ImportFailedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImportFailed;
   }
}

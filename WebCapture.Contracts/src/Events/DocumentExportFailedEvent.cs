/*
 * Signals that a document export failed for an instance; EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class DocumentExportFailedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.DocumentExportFailedEvent;
   }
}

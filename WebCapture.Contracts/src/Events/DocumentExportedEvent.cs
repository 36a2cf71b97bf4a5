/*
 * Reports an exported document by batch name and document id, with the resulting FileName. EventId
 * is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class DocumentExportedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public string BatchName { set; get; }
      public Guid DocumentId { set; get; }

      public string FileName { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.DocumentExportedEvent;
   }
}

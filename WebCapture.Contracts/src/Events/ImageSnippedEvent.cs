/*
 * Reports an image snipped into a document: the source batch, source document and image, the
 * target document and page number, and the resulting Batch. EventId is preset to
 * ImageSnippedEvent.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using WebCapture.Contracts.Structure;

   public class ImageSnippedEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public string SourceBatchName { set; get; }
      public Guid SourceDocumentId { set; get; }
      public Guid ImageId { set; get; }
      public Guid TargetDocumentId { set; get; }
      public int TargetPageNumber { set; get; }
      public Batch Batch { get; set; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImageSnippedEvent;
   }
}

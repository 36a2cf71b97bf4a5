/*
 * Describes a change to a document layout: the source batch, source document and image, the target
 * document and page number, and the resulting Batch. EventId is preset to
 * DocumentManipulationEvent.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class DocumentManipulationEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public string SourceBatchName { set; get; }
      public Guid SourceDocumentId { set; get; }
      public Guid ImageId { set; get; }
      public Guid TargetDocumentId { set; get; }
      public int TargetPageNumber { set; get; }
      public WebCapture.Contracts.Structure.Batch Batch { set; get; }

      public WebCaptureEvent EventId { get; set; } = WebCaptureEvent.DocumentManipulationEvent;
   }
}

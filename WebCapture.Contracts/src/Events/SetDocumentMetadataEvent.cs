/*
 * Reports a document's new metadata: its batch and document id, the ContentTypeId as a string, the
 * list of fields and the indexed flag. EventId is preset to SetDocumentMetadata.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using System.Collections.Generic;
   using WebCapture.Contracts.Structure;

   public class SetDocumentMetadataEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public string BatchName { set; get; }
      public Guid DocumentId { set; get; }
      public string ContentTypeId { set; get; }
      public List<MetadataField> Metadata { set; get; }
      public bool MarkedAsIndexed { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.SetDocumentMetadata;
   }
}

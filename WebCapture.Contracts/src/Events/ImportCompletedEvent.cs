/*
 * Reports a finished import: the number of documents imported and one FileProcessingRecord per
 * processed file. EventId is preset to ImportCompleted.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using System.Collections.Generic;
   using WebCapture.Contracts.Domain;

   public class ImportCompletedEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public int ImportedDocumentCount { get; set; }
      public List<FileProcessingRecord> FileProcessingRecords { get; set; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImportCompleted;
   }
}

/*
 * Reports a released batch. It carries the batch name, document and page counts, per-document page
 * counts and an indexed flag. EventId is preset to BatchReleasedEvent.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class BatchReleasedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public string BatchName { set; get; }

      public int DocumentsPerBatch { set; get; }

      public int PagesPerBatch { get; set; }
      public int[] PagesPerDocument { get; set; }
      public bool BatchIndexed { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.BatchReleasedEvent;
   }
}

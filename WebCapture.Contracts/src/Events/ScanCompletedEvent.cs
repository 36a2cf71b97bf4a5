/*
 * Reports a finished scan and how many pages it produced. EventId is preset to ScanCompleted.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ScanCompletedEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public int ScannedPageCount { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ScanCompleted;
   }
}

/*
 * Reports an import rejected because of its file Extension. EventId is preset to ImportExtFailed.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ImportExtNotAllowedEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public string Extension { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImportExtFailed;
   }
}

/*
 * Reports a newly scanned image by batch name, document id and image id. EventId is preset to
 * ImageScanned.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ImageScannedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public string BatchName { set; get; }
      public Guid DocumentId { get; set; }
      public Guid ImageId { get; set; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImageScanned;
   }
}

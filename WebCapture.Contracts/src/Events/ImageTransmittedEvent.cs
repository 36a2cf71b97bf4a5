/*
 * Reports a transmitted image with its batch, document and image ids, its Quality and its
 * PageOrder. PageOrder is unsigned, so it cannot be negative.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ImageTransmittedEvent : IEvent
   {
      public Guid InstanceId { get; set; }

      public string BatchName { set; get; }
      public Guid DocumentId { get; set; }
      public Guid ImageId { get; set; }
      public ImageTransmittedQuality Quality { get; set; }
      public uint PageOrder { set; get; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImageTransmitted;
   }
}

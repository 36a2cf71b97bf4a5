/*
 * Reports an image rotation by RotateDegrees. Unlike the other events, EventId has no initializer,
 * so it holds the enum's default value until assigned.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ImageRotatedEvent : IEvent
   {
      public WebCaptureEvent EventId { set; get; }
      public Guid InstanceId { set; get; }
      public string BatchName { set; get; }
      public Guid DocumentId { get; set; }
      public Guid ImageId { get; set; }
      public int RotateDegrees { get; set; }
   }
}

/*
 * Reports several images deleted at once from one document of a batch, listed in ImageIds. EventId
 * is preset to ImagesDeleted.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class ImagesDeletedEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public string BatchName { set; get; }
      public Guid DocumentId { get; set; }
      public Guid[] ImageIds { get; set; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ImagesDeleted;
   }
}

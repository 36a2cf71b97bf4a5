/*
 * Carries the application Version string for an instance. EventId is preset to
 * RequestApplicationVersion.
 */
namespace WebCapture.Contracts.Events
{
   using System;

   public class RequestApplicationVersionEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public string Version { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.RequestApplicationVersion;
   }
}

/*
 * Carries a list of scan message strings for an instance. EventId is preset to ScanMessages.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using System.Collections.Generic;

   public class ScanMessagesEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public List<string> Messages { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.ScanMessages;
   }
}

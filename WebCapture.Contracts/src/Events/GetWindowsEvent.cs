/*
 * Answers GetWindowsCommand with a list of IWindow entries for an instance. EventId is preset to
 * GetWindowsEvent.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using System.Collections.Generic;
   using ScreenShot.Contracts;

   public class GetWindowsEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public List<IWindow> Windows { get; set; }
      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetWindowsEvent;
   }
}

/*
 * Answers a separation settings query with the instance's SeparationSettings. It pairs with
 * GetSeparationSettingsCommand, and its EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;

   public class GetSeparationSettingsEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public SeparationSettings SeparationSettings { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetSeparationSettings;
   }
}

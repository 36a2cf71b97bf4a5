/*
 * Answers a population settings query with the instance's PopulationSettings. It pairs with
 * GetPopulationSettingsCommand, and its EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;

   public class GetPopulationSettingsEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public PopulationSettings PopulationSettings { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetPopulationSettings;
   }
}

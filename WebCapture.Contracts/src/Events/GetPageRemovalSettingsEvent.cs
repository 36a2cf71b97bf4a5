/*
 * Answers a page-removal settings query with the instance's PageRemovalSettings. It pairs with
 * GetPageRemovalSettingsCommand, and its EventId is preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;

   public class GetPageRemovalSettingsEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public PageRemovalSettings PageRemovalSettings { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetPageRemovalSettings;
   }
}

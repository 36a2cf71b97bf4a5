/*
 * Carries the page-removal settings to apply to an instance. Command starts as
 * SetPageRemovalSettingsCommand, so a new instance needs no further setup to name its kind.
 */
namespace WebCapture.Contracts.Commands
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;

   public class SetPageRemovalSettingsCommand : ICommand
   {
      public Guid InstanceId { set; get; }

      public PageRemovalSettings PageRemovalSettings { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.SetPageRemovalSettingsCommand;
   }
}

/*
 * Message replacing the population settings; PopulationSettings is the same type that
 * IScanProfileProcessor.UpdateCurrentScanTimeSettings receives.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using System;

namespace WebCapture.Contracts.Commands
{
    public class SetPopulationSettingsCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public PopulationSettings PopulationSettings { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.SetPopulationSettingsCommand;
    }
}

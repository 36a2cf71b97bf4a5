/*
 * Message replacing the separation settings; SeparationSettings is also one of the three inputs to
 * IScanProfileProcessor.UpdateCurrentScanTimeSettings.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using System;

namespace WebCapture.Contracts.Commands
{
    public class SetSeparationSettingsCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public SeparationSettings SeparationSettings { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.SetSeparationSettingsCommand;
    }
}

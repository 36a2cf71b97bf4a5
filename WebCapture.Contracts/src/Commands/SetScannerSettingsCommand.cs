/*
 * Message replacing scanner settings with a ScannerSettings object, the same type that
 * ImportScanCommand carries for a scan.
 */
using EVVIVO.ScanHost.Contracts.Configuration;
using System;

namespace WebCapture.Contracts.Commands
{
    public class SetScannerSettingsCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public ScannerSettings ScannerSettings { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.SetScannerSettingsCommand;
    }
}

/*
 * Message asking for a scan import. It is built on ImportCommand, which supplies InstanceId, and
 * adds the ScannerSettings to use and RescanSettings.
 */
using EVVIVO.ScanHost.Contracts.Configuration;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;

namespace WebCapture.Contracts.Commands
{
    public class ImportScanCommand : ImportCommand, ICommand
    {
        public ScannerSettings ScannerSettings { get; set; }

        public RescanSettings RescanSettings { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.ImportScanCommand;
    }
}

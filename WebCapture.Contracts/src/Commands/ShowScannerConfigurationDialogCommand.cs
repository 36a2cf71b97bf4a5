/*
 * Message asking for a scanner configuration dialog. Type, ScannerId and ScannerName are the same
 * three strings an IImageCapturer exposes or takes in Begin.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class ShowScannerConfigurationDialogCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public string Type { get; set; }
        public string ScannerId { get; set; }
        public string ScannerName { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.ShowScannerConfigurationDialogCommand;
    }
}

/*
 * Request for the current scanner settings; it carries only InstanceId and the preset Command tag.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class GetScannerSettingsCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.GetScannerSettingsCommand;
    }
}

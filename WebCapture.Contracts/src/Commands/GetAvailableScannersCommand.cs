/*
 * Request for the available scanners, carrying nothing beyond InstanceId and its preset Command
 * tag.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class GetAvailableScannersCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.GetAvailableScannersCommand;
    }
}

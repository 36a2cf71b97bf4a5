/*
 * Request for the application version, carrying only InstanceId and its preset Command tag.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class RequestApplicationVersionCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.RequestApplicationVersionCommand;
    }
}

/*
 * Message asking to stop a batch, with the service URL and binding string that
 * IBatchReleaseService.StopBatch also accepts.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class StopBatchCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public string BatchName { get; set; }
        public string MTOMServiceURL { get; set; }
        public string BindingInformation { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.StopBatchCommand;
    }
}

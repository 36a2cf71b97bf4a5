/*
 * Request for the batch named by BatchName, tagged GetWorkingBatchCommand by default.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class GetWorkingBatchCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public string BatchName { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.GetWorkingBatchCommand;
    }
}

/*
 * Message naming a batch to delete; BatchName is its only key besides InstanceId.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class DeleteBatchCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public string BatchName { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.DeleteBatchCommand;
    }
}

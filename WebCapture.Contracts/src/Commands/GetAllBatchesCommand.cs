/*
 * Request for all batches; only InstanceId and the preset Command tag travel with it.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class GetAllBatchesCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.GetAllBatchesCommand;
    }
}

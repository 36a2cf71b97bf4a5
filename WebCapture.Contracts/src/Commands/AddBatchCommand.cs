/*
 * Message asking for a new batch built from a ScanProfile, the same type that
 * IBatchProcessor.AddBatch and IBatchLockingService.AddBatch accept.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using System;

namespace WebCapture.Contracts.Commands
{
    public class AddBatchCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public ScanProfile Profile { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.AddBatchCommand;
    }
}

/*
 * Requests batch upload progress; Command defaults to its matching command kind.
 */
namespace WebCapture.Contracts.Commands
{
    public class GetBatchesUploadProgressCommand : ICommand
    {
        public System.Guid InstanceId { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.GetBatchesUploadProgressCommand;
    }
}

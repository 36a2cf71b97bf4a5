namespace WebCapture.Contracts.Commands
{
    public class GetBatchesUploadProgressCommand : ICommand
    {
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.GetBatchesUploadProgressCommand;
    }
}

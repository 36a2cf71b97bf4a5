/*
 * Request for one image's preview, addressed by batch name, then document Guid, then image Guid,
 * with Command preset to GetImagePreviewCommand.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class GetImagePreviewCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public string RequestedBatch { get; set; }
        public Guid RequestedDocument { get; set; }
        public Guid RequestedImagePreview { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.GetImagePreviewCommand;
    }
}

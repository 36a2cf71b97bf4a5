/*
 * Request for one image's thumbnail by batch name, document Guid and image Guid; Command has no
 * initializer, so it starts at 0, which is GetImageThumbnailCommand.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class GetImageThumbnailCommand : ICommand
    {
        public WebCaptureCommand Command { get; set; }
        public Guid InstanceId { get; set; }
        public string BatchName { get; set; }
        public Guid DocumentId { get; set; }
        public Guid RequestedImageThumbnail { get; set; }
    }
}

/*
 * Message asking to snip a rectangular Region from one image, addressed by batch name, document
 * Guid and image Guid, unlike OcrRegionCommand, which uses an image Guid alone.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class SnipRegionCommand : ICommand
    {
        public string BatchName { get; set; }
        public Guid DocumentId { get; set; }
        public Guid ImageId { get; set; }
        public Rect Region { get; set; }

        //Interface
        public Guid InstanceId { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.SnipRegionCommand;
    }
}

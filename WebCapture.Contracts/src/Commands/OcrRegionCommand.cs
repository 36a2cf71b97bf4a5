/*
 * Message asking for OCR on a rectangular Region of one image, addressed only by the image Guid,
 * with no batch or document.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public class OcrRegionCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public Guid ImageGuid { get; set; }
        public Rect Region { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.OcrRegionCommand;
    }
}

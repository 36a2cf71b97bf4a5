/*
 * Message asking to copy one image from a source document in a named batch into a target document
 * at TargetPageNumber. The fields line up with IBatchProcessor.CopyPage, where the target document
 * has no batch name of its own.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class ImageCopyCommand : ICommand
    {
        public Guid InstanceId { get; set; }

        public Guid ImageId { get; set; }

        public string SourceBatchName { get; set; }

        public Guid SourceDocumentId { get; set; }

        public Guid TargetDocumentId { get; set; }

        public int TargetPageNumber { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.ImageCopyCommand;
    }
}

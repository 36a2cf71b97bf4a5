/*
 * Message asking to delete one image, located by batch name, then document Guid, then image Guid,
 * the order in which IBatchProcessor.DeletePage takes them.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class ImageDeleteCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public string BatchName { get; set; }
        public Guid DocumentId { get; set; }
        public Guid ImageId { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.ImageDeleteCommand;
    }
}

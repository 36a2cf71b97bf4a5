/*
 * Bare ICommand with no preset tag, so Command is 0, GetImageThumbnailCommand, until it is set.
 */
using System;
namespace WebCapture.Contracts.Commands
{
    public class CommandBase : ICommand
    {
        public WebCaptureCommand Command { get; set; }
        public Guid InstanceId { get; set; }
    }
}

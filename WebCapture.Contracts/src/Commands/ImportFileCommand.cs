/*
 * Message asking for a file import. The ImportCommand base supplies InstanceId; this adds blocked
 * extensions and the CompressionSettings that IFileImporter.Begin also takes.
 */
using System.Collections.Generic;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;

namespace WebCapture.Contracts.Commands
{
    public class ImportFileCommand : ImportCommand, ICommand
    {
        public List<string> BlockedFileExtensions { get; set; }
        public CompressionSettings CompressionSettings { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.ImportFileCommand;
    }
}

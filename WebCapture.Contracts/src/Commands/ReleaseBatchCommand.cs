/*
 * Message carrying everything a batch release needs: the batch name, the service URL and binding,
 * user and token strings, a process name and the ReleaseTarget. These fields mirror the parameters
 * of IBatchReleaseService.ReleaseBatch, whose string parameters default to empty when a caller
 * leaves them out.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;

namespace WebCapture.Contracts.Commands
{
    public class ReleaseBatchCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public string BatchName { get; set; }
        public string MTOMServiceURL { get; set; }
        public string BindingInformation { get; set; }
        public string Username { get; set; }
        public string UserToken { get; set; }
        public string AppsKLPBUploadToken { get; set; }
        public string AppsUri { get; set; }
        public string ProcessName { get; set; }
        public ReleaseTarget ReleaseTarget { get; set; }

        //ICommand Interface
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.ReleaseBatchCommand;
    }
}

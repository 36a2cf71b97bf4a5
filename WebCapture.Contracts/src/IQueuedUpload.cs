/*
 * One queued batch upload: target service details, the batch content as a Stream with its Size and
 * read-only Hash, identity Guids, a BatchToken and the ReleaseTarget. Progress holds
 * PercentComplete and Error, the same two kinds of information that UpdateProgress and
 * TriggerError take. IBatchUploadProcessor.Enqueue accepts these.
 */
using DispatchLayer.Contracts.Domain;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;
using System.IO;

namespace WebCapture.Contracts
{
    public interface IQueuedUpload
    {
        string MTOMServiceUrl { get; set; }
        string AppsKLPBUploadToken { get; set; }
        string AppsUri { get; set; }
        string BindingInformation { get; set; }
        string BatchName { get; set; }
        IUploadProgress Progress { get; set; }
        Guid StreamID { get; set; }
        long Size { get; set; }
        Stream FileStream { get; set; }
        string Hash { get; }
        Guid BatchID { get; set; }
        BatchToken BatchToken { get; set; }
        ReleaseTarget ReleaseTarget { get; set; }
        void UpdateProgress(int percentComplete);
        void TriggerError(Exception e);
    }
}

/*
 * Queued upload that refers to its batch by FilePath rather than by a Stream, with a DeleteFile
 * method and the same progress and error calls as IQueuedUpload.
 */
using System;

namespace WebCapture.Contracts
{
    public interface IQueuedUploadOld
    {
        string MTOMServiceUrl { get; set; }
        string AppsKLPBUploadToken { get; set; }
        string AppsUri { get; set; }
        string BindingInformation { get; set; }
        string FilePath { get; set; }
        string BatchName { get; set; }
        IUploadProgress Progress { get; set; }
        void DeleteFile();
        void UpdateProgress(int percentComplete);
        void TriggerError(Exception e);
    }
}

/*
 * Holds everything needed to send one batch file upload and reports its progress to a callback
 * supplied by the caller. The constructor rewinds the file stream and reads its length, so the
 * stream must be seekable. UpdateProgress and TriggerError both update the one Progress object and
 * then invoke the callback with it.
 */
using DispatchLayer.Contracts.Domain;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;
using System.IO;
using WebCapture.Contracts;

namespace WebCapture.Services
{
    public class QueuedUpload : IQueuedUpload
    {
        public string MTOMServiceUrl { get; set; }

        public string AppsKLPBUploadToken { get; set; }
        public string AppsUri { get; set; }
        public string BindingInformation { get; set; }
        public string FilePath { get; set; }
        public string BatchName { get; set; }
        public IUploadProgress Progress { get; set; }
        public Guid StreamID { get; set; }
        public long Size { get; set; }

        private Action<IUploadProgress> Callback { get; set; }

        public Stream FileStream { get; set; }
        public string Hash { get; }
        public Guid BatchID { get; set; }
        public Guid InstanceId { get; set; }
        public BatchToken BatchToken { get; set; }
        public ReleaseTarget ReleaseTarget { get; set; }

        public QueuedUpload(string mtomServiceUrl, string bindingInformation, string filePath, string appsUri, string appsKLPBUploadToken, string batchName, Action<IUploadProgress> callback, Stream fileStream, string hash, Guid batchID, Guid instanceId, BatchToken batchToken, ReleaseTarget releaseTarget)
        {
            MTOMServiceUrl = mtomServiceUrl;
            AppsKLPBUploadToken = appsKLPBUploadToken;
            AppsUri = appsUri;
            BindingInformation = bindingInformation;
            FilePath = filePath;
            BatchName = batchName;
            StreamID = Guid.Empty;
            Callback = callback;
            // Progress starts at 0 percent with no error and carries the batch name, instance id
            // and token, so callback receivers can tell uploads apart.
            Progress = new UploadProgress { BatchName = BatchName, PercentComplete = 0, InstanceId = instanceId, BatchToken = batchToken };
            FileStream = fileStream;
            // Rewound so the upload reads from the first byte; both this and Length require a
            // seekable stream.
            FileStream.Position = 0;
            Size = FileStream.Length;
            Hash = hash;
            BatchID = batchID;
            InstanceId = instanceId;
            BatchToken = batchToken;
            ReleaseTarget = releaseTarget;
        }

        public void UpdateProgress(int percentComplete)
        {
            Progress.PercentComplete = percentComplete;
            // A progress report after a failure clears the earlier error, so a retry that succeeds
            // shows no stale message.
            if (!string.IsNullOrWhiteSpace(Progress.Error))
            {
                ResetError();
            }
            TriggerCallback();
        }

        public void TriggerError(Exception e)
        {
            // The full exception text, including its stack trace, is kept; PercentComplete is left
            // where it was.
            Progress.Error = e.ToString();
            TriggerCallback();
        }

        private void TriggerCallback()
        {
            Callback.Invoke(Progress);
        }

        private void ResetError()
        {
            Progress.Error = string.Empty;
        }
    }
}

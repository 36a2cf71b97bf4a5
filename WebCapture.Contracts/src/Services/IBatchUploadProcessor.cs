/*
 * Takes queued uploads and stops one by batch name.
 */
using WebCapture.Contracts.Commands;

namespace WebCapture.Contracts.Services
{
    public interface IBatchUploadProcessor
    {
        void Enqueue(IQueuedUpload upload);
        void StopBatch(string batchName);
    }
}

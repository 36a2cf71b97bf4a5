/*
 * Handles each ImageProcessingWork by reading barcodes from its file at the requested scan
 * distance and returning their payload.
 */
using EVVIVO.ImageProcessing.IPC.Contracts;
using EVVIVO.IPC.Contracts;

namespace EVVIVO.ImageProcessing.Worker
{
    public class ImageProcessingWorker : WorkerContractBase<ImageProcessingWork, ImageProcessingWorkResponse, ImageProcessingWorkProgress>
    {
        public override ImageProcessingWorkResponse DoWork(ImageProcessingWork work, IIpcLogger ipcLogger, IProgessNotifier<ImageProcessingWorkProgress> progress)
        {
            // Takes the only entry GetBarcodes returns; the logger and progress notifier go
            // unused.
            return new ImageProcessingWorkResponse(BarcodeHelper.GetBarcodes(work.FileName, work.ScanDistance)[0].Payload);
        }

        public override void OnHostExit()
        {
        }

    }
}

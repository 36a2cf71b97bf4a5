/*
 * Carries one image request: a file name and a scan distance, which the setter can change after
 * construction.
 */
using EVVIVO.IPC.Contracts;

namespace EVVIVO.ImageProcessing.IPC.Contracts
{
    public class ImageProcessingWork : IWorkerRequest
    {
        public string FileName { get; set; }
        public int ScanDistance { get; set; }

        public ImageProcessingWork(string fileName)
        {
            FileName = fileName;
            ScanDistance = 5;//Default distance is 5
        }
    }
}

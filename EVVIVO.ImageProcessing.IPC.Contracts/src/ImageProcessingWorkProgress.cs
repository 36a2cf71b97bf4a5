/*
 * Empty IWorkerProgressResponse type with no fields, so instances carry no progress data.
 */
using EVVIVO.IPC.Contracts;

namespace EVVIVO.ImageProcessing.IPC.Contracts
{
    public class ImageProcessingWorkProgress : IWorkerProgressResponse
    {
        public ImageProcessingWorkProgress()
        {
        }

    }
}

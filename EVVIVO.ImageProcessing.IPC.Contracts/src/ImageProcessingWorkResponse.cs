/*
 * Wraps a list of BarcodeResult values as an IWorkerResponse.
 */
using System.Collections.Generic;
using EVVIVO.IPC.Contracts;
using EVVIVO.ImageProcessing.Barcode.Contracts;
namespace EVVIVO.ImageProcessing.IPC.Contracts
{
    public class ImageProcessingWorkResponse : IWorkerResponse
    {
        public List<BarcodeResult> BarcodeResultList { get; set; }

        /// <summary>
        /// Stores the given list reference without copying, so a null argument leaves
        /// BarcodeResultList null.
        /// </summary>
        public ImageProcessingWorkResponse(List<BarcodeResult> barcodeResultList)
        {
            BarcodeResultList = barcodeResultList;
        }
    }
}

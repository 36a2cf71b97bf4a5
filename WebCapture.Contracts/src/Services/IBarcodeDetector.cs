/*
 * Barcode detection keyed by file path. Enqueue takes a file, GetBarcodeResultsTask returns a Task
 * of raw BarcodeResult entries, and FilterBarcodeResults narrows them to DetectedBarcode values by
 * configuration and page. IScanProfileProcessor takes these DetectedBarcode lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EVVIVO.ImageProcessing.Barcode.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;

namespace WebCapture.Contracts.Services
{
    public interface IBarcodeDetector
    {
        void Enqueue(string filePath);
        Task<List<BarcodeResult>> GetBarcodeResultsTask(string filePath);
        List<DetectedBarcode> FilterBarcodeResults(List<BarcodeResult> barcodeResults, string filePath,
            BarcodeDetectionConfigurations barcodeDetectionConfigurations, int pageToRunBarcodingOn);
    }
}

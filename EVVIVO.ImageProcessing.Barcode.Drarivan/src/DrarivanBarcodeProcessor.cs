/*
 * Reads barcodes from an image file with the Drarivan ImagXpress and BarcodeXpress SDKs and turns
 * them into a list of BarcodeResult. Read may update the scan distance from the extended
 * parameters, then ReadBarcodes loads the file and passes the image to GetBarcodeResultsFromImage.
 * That method lowers colour depth above 24 bits, runs one analysis pass per entry of the
 * supported-type list and joins the hits. BuildResults numbers the hits and GetBarcodeType maps
 * each SDK type onto the contract symbology. The scan distance is instance state, so a value set
 * by one Read call stays in effect for later calls on the same processor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Drarivan.BarcodeXpressSdk;
using Drarivan.ImagXpressSdk;
using Result = Drarivan.BarcodeXpressSdk.Result;
using ApiGenerator.Contracts.Objects;
using EVVIVO.Drarivan;
using EVVIVO.FileProcessing.Common.Configuration;
using EVVIVO.FileProcessing.Common.Configuration.Builders;
using EVVIVO.FileProcessing.Common.Configuration.Values;
using EVVIVO.ImageProcessing.Barcode.Contracts;

namespace EVVIVO.ImageProcessing.Barcode.Drarivan
{
    public class DrarivanBarcodeProcessor : IBarcodeProcessor
    {
        private readonly ConfigurationBuilder Builder = new ConfigurationBuilder();

        public void Dispose()
        {
        }

        public ApiReturn<List<BarcodeResult>> Read(ApiParameter<string> fileName, ApiParameter<List<BarcodeSymbology>> requestedSymbology, ApiParameter<ParameterList> ExtendedProperties)
        {
            if (ExtendedProperties.Payload.ContainsIntegerParameterValue("ScanDistance"))
            {
                int iScanDistance = ExtendedProperties.Payload.GetIntegerParameterValue("ScanDistance");
                // Values outside 1 to 10, such as 0 or 12, are ignored without error, and the
                // previous distance (5 unless changed) stays in effect.
                if (iScanDistance >= 1 && iScanDistance <= 10)
                {
                    _DrarivanScanDistance = iScanDistance;
                }
            }

            return new ApiReturn<List<BarcodeResult>> { Payload = ReadBarcodes(fileName.Payload) }; 
        }

        public List<BarcodeResult> ReadBarcodes(string filePath)
        {
            // Results are built inside these using blocks, so the image is still open while it is
            // analysed; the SDK object, view and image are disposed only after the list is
            // returned.
            using (var imagXpress = DrarivanHelper.GetImageXpress())
            using (var imageView = new ImageXView())
            using (imageView.Image = ImageX.FromFile(imagXpress, filePath))
            {
                return GetBarcodeResultsFromImage(imagXpress, imageView.Image);
            }
        }

        /// <summary>
        /// Each inner array is the type filter for one analysis pass, and passes run in list order,
        /// so the output lists the hits of earlier entries first.
        /// </summary>
        private readonly List<BarcodeType[]> _supportedBarcodes = new List<BarcodeType[]>
                {
                    new [] {BarcodeType.UnknownBarcode},
                    new [] {BarcodeType.AztecBarcode},
                    new [] {BarcodeType.Code93ExtendedBarcode},
                    new [] {BarcodeType.Code39ExtendedBarcode},
                    new [] {BarcodeType.QRCodeBarcode},
                    new [] {BarcodeType.PDF417Barcode}
                };

        /// <summary>
        /// Starts at 5 and changes only when Read receives a ScanDistance from 1 to 10.
        /// </summary>
        private int _DrarivanScanDistance = 5;

        private List<BarcodeResult> GetBarcodeResultsFromImage(ImagXpress imagXpress, ImageX image)
        {
            var results = new Result[0];
            if (image == null)
            {
                // A null image stops processing with a plain Exception before any SDK call is
                // made.
                throw new Exception("No File");
            }
             
            // Images deeper than 24 bits, for example 32-bit, are converted to 24 bits with an
            // optimized palette and Floyd dithering through a Processor over the same image before
            // analysis.
            if (image.BitsPerPixel > 24)
            {
                using (var processor = new Processor(imagXpress, image))
                {
                    processor.ColorDepth(24, global::Drarivan.ImagXpressSdk.PaletteType.Optimized, global::Drarivan.ImagXpressSdk.DitherType.Floyd);
                }
            }

            using (BarcodeXpress barcodeXpress = DrarivanHelper.GetBarcodeXpress())
            {
                // Set once before the loop, so every pass uses the same distance.
                barcodeXpress.reader.ScanDistance = _DrarivanScanDistance;
                foreach (var barcodes in _supportedBarcodes)
                {
                    barcodeXpress.reader.CPUOptimizationEnabled = false;
                    barcodeXpress.reader.BarcodeTypes = barcodes;
                    // Each pass's hits are appended and the array is rebuilt; for example, 2 hits
                    // from the Aztec pass and 1 from the QR pass give 3 results in that order.
                    results = results.Concat(barcodeXpress.reader.Analyze(image)).ToArray();
                }

                return BuildResults(results);
            }
        }

        private List<BarcodeResult> BuildResults(Result[] results)
        {
            // Sequence starts at 0 and follows array order, so the first hit gets 0 and the third
            // gets 2.
            int sequence = 0;
            var resultsToReturn = new List<BarcodeResult>();
            foreach (var result in results)
            {
                resultsToReturn.Add(new BarcodeResult
                {
                    Location = result.Area,
                    Type = GetBarcodeType(result.BarcodeType),
                    ValidCheckSum = result.ValidCheckSum,
                    Value = result.BarcodeValue,
                    Sequence = sequence++
                });
            }
            return resultsToReturn;
        }

        private BarcodeSymbology GetBarcodeType(BarcodeType barcodeType)
        {
            // Any SDK type without a case, such as Code93ExtendedBarcode from the pass list, maps
            // to NoValue.
            switch (barcodeType)
            {
                case BarcodeType.AztecBarcode:
                    return BarcodeSymbology.AztecCode;
                case BarcodeType.QRCodeBarcode:
                    return BarcodeSymbology.QR;
                case BarcodeType.Code39Barcode:
                case BarcodeType.Code39ExtendedBarcode:
                    return BarcodeSymbology.Code39;
                case BarcodeType.CodabarBarcode:
                    return BarcodeSymbology.Codabar;
                case BarcodeType.EAN8Barcode:
                    return BarcodeSymbology.EAN8;
                case BarcodeType.EAN13Barcode:
                    return BarcodeSymbology.EAN13;
                case BarcodeType.UPCABarcode:
                case BarcodeType.UPCEBarcode:
                    return BarcodeSymbology.UPC;
                case BarcodeType.PDF417Barcode:
                    return BarcodeSymbology.PDF417;
                case BarcodeType.DataMatrixBarcode:
                    return BarcodeSymbology.DM;
                case BarcodeType.Code128Barcode:
                case BarcodeType.EAN128Barcode:
                    return BarcodeSymbology.Code128;
                case BarcodeType.Interleaved2of5Barcode:
                    return BarcodeSymbology.ITF;
                default:
                    return BarcodeSymbology.NoValue;
            }

        }

        public EVVIVO.FileProcessing.Common.Configuration.IConfigDefinition GetConfigDefinition()
        {
            // The definition comes from the builder created when the field is initialised; nothing
            // in this class adds settings to it.
            return Builder.BuildConfigDefinition();
        }
    }
}

/*
 * Translates a compression choice from the shared contracts into the compression type that the
 * Aspose PDF rendering devices expect, for use by the Aspose-based converters.
 */
using Contracts.CommonContracts;
using PdfDevice = Aspose.Pdf.Devices;

namespace AsposeFileConvert
{
    public class AsposeConvertOptions : GenericConvertOptions
    {
        internal PdfDevice.CompressionType GetCompressionType(EVVIVO.FileConvert.Contracts.FileCompression? compression = null)
        {
            PdfDevice.CompressionType type = PdfDevice.CompressionType.None;
            // An explicit argument wins; with none, the inherited _compression value is used.
            EVVIVO.FileConvert.Contracts.FileCompression fc = compression ?? _compression;
            switch (fc)
            {
                case EVVIVO.FileConvert.Contracts.FileCompression.CCITT4:
                    type = PdfDevice.CompressionType.CCITT4;
                    break;
                case EVVIVO.FileConvert.Contracts.FileCompression.CCITT3:
                    type = PdfDevice.CompressionType.CCITT3;
                    break;
                case EVVIVO.FileConvert.Contracts.FileCompression.Rle:
                    type = PdfDevice.CompressionType.RLE;
                    break;
                case EVVIVO.FileConvert.Contracts.FileCompression.None:
                    type = PdfDevice.CompressionType.None;
                    break;
                // Flate has no case of its own here, so both LZW and Flate yield LZW.
                case EVVIVO.FileConvert.Contracts.FileCompression.LZW:
                case EVVIVO.FileConvert.Contracts.FileCompression.Flate:
                    type = PdfDevice.CompressionType.LZW;
                    break;
                // Any other value keeps the initial None, so unmatched input means no compression.
                default:
                    break;
            }
            return type;
        }
    }
}

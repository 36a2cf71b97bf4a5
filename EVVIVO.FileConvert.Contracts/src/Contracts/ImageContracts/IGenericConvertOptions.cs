/*
 * Adds colour depth, compression and DPI to the image conversion options contract, which
 * GenericConvertOptions implements.
 */
namespace Contracts.ImageContracts {
    public interface IGenericConvertOptions : IImageConvertOptions {
        int ColorDepth { get; set; }
        EVVIVO.FileConvert.Contracts.FileCompression Compression { get; set; }
        int DPI { get; set; }
    }
}

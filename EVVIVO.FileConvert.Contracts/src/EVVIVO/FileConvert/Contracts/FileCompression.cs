/*
 * Lists compression schemes for the Compression option; CCITT4 is the zero default.
 */
namespace EVVIVO.FileConvert.Contracts {
    public enum FileCompression {
        CCITT4,
        CCITT3,
        Rle,
        LZW,
        None,
        JPEG,
        Color,
        Mono,
        Flate
    }
}

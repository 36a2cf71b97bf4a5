/*
 * Base metadata holding only the file type; the PDF and message metadata contracts extend it.
 */
using EVVIVO.FileConvert.Contracts;

namespace EVVIVO.ImageConvert.Contracts {
    public interface IFileMetadata {
        FileType FileType { get; set; }
    }
}

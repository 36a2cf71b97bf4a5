/*
 * Adds the PDF document information fields, such as author, title, producer and keywords, to the
 * base file type.
 */
using EVVIVO.ImageConvert.Contracts;

namespace EVVIVO.FIleConvert.Contracts.PDFConvert {
    public interface IPDFFileMetadata : IFileMetadata {
        string Author { get; set; }
        string Title { get; set; }
        string Creator { get; set; }
        string Producer { get; set; }
        string Keywords { get; set; }
        string Subject { get; set; }
    }
}

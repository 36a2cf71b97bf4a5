using EVVIVO.FileConvert.Contracts;
using EVVIVO.FIleConvert.Contracts.PDFConvert;

namespace EVVIVO.FileConvert.Data.PDF
{
    public class PDFFileMetadata : IPDFFileMetadata
    {
        public FileType FileType { get; set; }
        public string Author { get; set; }
        public string Title { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; }
        public string Keywords { get; set; }
        public string Subject { get; set; }
    }
}

using System.IO;
using EVVIVO.FileConvert.Contracts;
using EVVIVO.FIleConvert.Contracts.PDFConvert;
using EVVIVO.ImageConvert.Contracts;

namespace EVVIVO.FileConvert.Data.PDF
{
    public class PDFFileContainer : IFileContainer
    {
        public IFileMetadata FileMetadata { get; set; }
        public Stream ContainerStream { get; set; }

        public PDFFileContainer(Stream fileStream, IPDFFileMetadata metadata)
        {
            ContainerStream = fileStream;
            FileMetadata = metadata;
        }
    }
}

/*
 * Pairs the caller's input stream with metadata recording its file type; DOCConverter loads the
 * document from ContainerStream and later closes or disposes it.
 */
using System.IO;
using EVVIVO.FileConvert.Contracts;
using EVVIVO.ImageConvert.Contracts;

namespace EVVIVO.FileConvert.AsposeFileConvert.DOC
{
    public class DOCFileContainer : IFileContainer
    {
        public IFileMetadata FileMetadata { get; set; }
        public Stream ContainerStream { get; set; }

        public DOCFileContainer()
        {

        }
        public DOCFileContainer(Stream fileStream,FileType fileType)
        {
            ContainerStream = fileStream;
            FileMetadata = new DOCFileMetadata(fileType);
        }
    }
}

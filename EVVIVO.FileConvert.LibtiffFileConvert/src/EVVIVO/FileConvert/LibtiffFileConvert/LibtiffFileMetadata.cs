/*
 * Records a file's type as IFileMetadata, either through the constructor or the settable property.
 */
using EVVIVO.FileConvert.Contracts;
using EVVIVO.ImageConvert.Contracts;

namespace EVVIVO.FileConvert.LibtiffFileConvert
{
    public class LibtiffFileMetadata : IFileMetadata
    {
        public FileType FileType { get; set; }

        /// <summary>
        /// FileType keeps its default value here.
        /// </summary>
        public LibtiffFileMetadata()
        {
        }

        public LibtiffFileMetadata(FileType fileType)
        {
            FileType = fileType;
        }
    }
}

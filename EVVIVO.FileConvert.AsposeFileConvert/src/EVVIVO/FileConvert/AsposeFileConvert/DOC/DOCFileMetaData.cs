/*
 * Holds only the input file type, which DOCFileContainer sets from the type passed to the
 * converter's constructor.
 */
using EVVIVO.FileConvert.Contracts;
using EVVIVO.ImageConvert.Contracts;

namespace EVVIVO.FileConvert.AsposeFileConvert.DOC
{
    public class DOCFileMetadata : IFileMetadata
    {
        public FileType FileType { get; set; }

        public DOCFileMetadata()
        {

        }
        public DOCFileMetadata(FileType fileType)
        {
            FileType = fileType;
        }
    }
}

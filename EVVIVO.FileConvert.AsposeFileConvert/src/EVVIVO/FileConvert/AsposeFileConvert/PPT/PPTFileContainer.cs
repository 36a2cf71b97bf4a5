/*
 * Pairs a spreadsheet or presentation stream with metadata that records its file type. The
 * converters use this container to carry the input stream together with its type.
 */
using System.IO;
using ImageConvertContracts = EVVIVO.ImageConvert.Contracts;
using EVVIVO.FileConvert.Contracts;

namespace EVVIVO.FileConvert.AsposeFileConvert.PPT
{
    public class PPTFileContainer : IFileContainer
    {
        #region ITransformFileMetadata Implementation

        public ImageConvertContracts.IFileMetadata FileMetadata
        {
            get;
            set;
        }

        public Stream ContainerStream
        {
            get;
            set;
        }

        #endregion

        public PPTFileContainer()
        {
        }

        /// <summary>
        /// Keeps the caller's stream as given and wraps the file type in a new PPTFileMetadata.
        /// </summary>
        public PPTFileContainer(Stream fileStream, FileType fileType)
        {
            ContainerStream = fileStream;
            FileMetadata = new PPTFileMetadata(fileType);
        }
    }

    /// <summary>
    /// Metadata holding only the file type, set by the container's constructor.
    /// </summary>
    public class PPTFileMetadata : ImageConvertContracts.IFileMetadata
    {
        public FileType FileType
        {
            get;
            set;
        }

        public PPTFileMetadata()
        {
        }

        public PPTFileMetadata(FileType fileType)
        {
            FileType = fileType;
        }
    }
}

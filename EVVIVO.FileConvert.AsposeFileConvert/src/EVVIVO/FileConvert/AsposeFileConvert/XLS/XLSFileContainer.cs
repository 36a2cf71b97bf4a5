/*
 * Pairs an Excel stream with metadata that records its file type. XLSConverter builds one in its
 * constructor and reads the workbook from its stream.
 */
using System.IO;
using ImageConvertContracts = EVVIVO.ImageConvert.Contracts;
using EVVIVO.FileConvert.Contracts;

namespace EVVIVO.FileConvert.AsposeFileConvert.XLS
{
    public class XLSFileContainer : IFileContainer
    {
        #region IFileConverter Implementation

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

        public XLSFileContainer()
        {
        }

        /// <summary>
        /// Stores the caller's stream and records the file type in a new XLSFileMetadata.
        /// </summary>
        public XLSFileContainer(Stream fileStream, FileType fileType)
        {
            ContainerStream = fileStream;
            FileMetadata = new XLSFileMetadata(fileType);
        }
    }

    /// <summary>
    /// Metadata holding only the file type of the wrapped workbook.
    /// </summary>
    public class XLSFileMetadata : ImageConvertContracts.IFileMetadata
    {
        public FileType FileType
        {
            get;
            set;
        }

        public XLSFileMetadata()
        {
        }

        public XLSFileMetadata(FileType fileType)
        {
            FileType = fileType;
        }
    }
}

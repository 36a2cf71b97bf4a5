/*
 * Bundles a stream with metadata built from a file type, so both can be passed around together as
 * one IFileContainer.
 */
using EVVIVO.ImageConvert.Contracts;
using EVVIVO.FileConvert.Contracts;
using System.IO;

namespace EVVIVO.FileConvert.LibtiffFileConvert
{
    public class LibtiffFileContainer : IFileContainer
    {
        #region Public Properties

        public IFileMetadata FileMetadata { get; set; }

        public Stream ContainerStream { get; set; }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Leaves both properties null until a caller sets them.
        /// </summary>
        public LibtiffFileContainer()
        {
        }

        public LibtiffFileContainer(Stream fileStream, FileType fileType)
        {
            this.ContainerStream = fileStream;
            this.FileMetadata = new LibtiffFileMetadata(fileType);
        }
        #endregion Public Constructors
    }
}

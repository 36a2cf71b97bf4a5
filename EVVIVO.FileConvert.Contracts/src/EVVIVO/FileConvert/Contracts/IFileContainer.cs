/*
 * Pairs a file's metadata with the stream holding its content, as exposed by
 * IFileConverter.FileContainer.
 */
using EVVIVO.ImageConvert.Contracts;
using System.IO;

namespace EVVIVO.FileConvert.Contracts {
    public interface IFileContainer {
        IFileMetadata FileMetadata { get; set; }
        Stream ContainerStream { get; set; }
    }
}

/*
 * Adds image-specific operations to the converter: merging in another image stream of a given
 * type, shared conversion options, and a bitonal check.
 */
using System.IO;
using EVVIVO.FileConvert.Contracts;
using Contracts.ImageContracts;

namespace EVVIVO.FIleConvert.Contracts.ImageConvert {
    public interface IImageConverter : IFileConverter {
        void MergeImage(Stream stream, FileType fileType, IImageConvertOptions convertOptions = null);

        IImageConvertOptions ConvertOptions { get; set; }
        bool IsBitonal();
    }
}

/*
 * Defines the contract every converter shares. It covers the file types and features it reads and
 * writes, page count and page metadata, rendering one page to an image, saving, and releasing the
 * underlying stream.
 */
using Contracts.ImageContracts;
using System;
using System.Collections.Generic;
using System.IO;

namespace EVVIVO.FileConvert.Contracts {
    public interface IFileConverter : IDisposable {
        IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes { get; }
        IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes { get; }

        /// <summary>
        /// Reports whether the converter disposes its stream itself; CloseStream and DisposeStream
        /// take a flag named to override this.
        /// </summary>
        bool AutoDisposesStream { get; }
        IFileContainer FileContainer { get; set; }

        IPageMetadata GetPageMetadata(int index);
        int GetPageCount();
        /// <summary>
        /// Everything after index is optional and defaults to null, so a caller can pass only the
        /// output stream and the page index.
        /// </summary>
        void ExtractPageAsImage(Stream output, int index, double? width = null, double? height = null, double? zoomFactor = null, FileType? outputFileType = null, IImageConvertOptions convertOptions = null);

        void SaveTo(Stream output);
        void SaveTo(string fileName);
        void CloseStream(bool overrideAutoDispose = false);
        void DisposeStream(bool overrideAutoDispose = false);
    }
}

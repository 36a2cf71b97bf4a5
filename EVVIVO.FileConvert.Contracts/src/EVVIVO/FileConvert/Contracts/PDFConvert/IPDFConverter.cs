/*
 * Extends the converter with PDF editing: text or regular-expression search, joining and splitting
 * documents, and inserting, replacing, extracting, removing and moving pages. It also adds a Save
 * alongside the inherited SaveTo methods.
 */
using Contracts.PDFConvert;
using EVVIVO.FileConvert.Contracts;
using System.Collections.Generic;
using System.IO;

namespace EVVIVO.FIleConvert.Contracts.PDFConvert {
    public interface IPDFConverter : IFileConverter {
        IEnumerable<IPDFSearchResult> Search(string text, bool regularExpression = false);
        /// <summary>
        /// This overload of the inherited GetPageMetadata also takes a desired resolution.
        /// </summary>
        IPageMetadata GetPageMetadata(int index, int desiredResolution);
        void Join(Stream pdfStreamInput);
        void Split(Stream pdfStreamOutput, int startPage);
        void InsertPage(Stream input, FileType inputFileType, int? index = null);
        void ReplacePage(Stream input, FileType inputFileType, int index);
        void ExtractPage(Stream output, int index);
        /// <summary>
        /// The output stream is optional here and on RemovePageAsImage, defaulting to null.
        /// </summary>
        void RemovePage(int index, Stream output = null);
        void RemovePageAsImage(int index, Stream output = null, double? width = null, double? height = null, double? zoomFactor = null, FileType? outputFileType = null);
        void MovePage(int currentIndex, int desiredIndex);
        void Save();
    }
}

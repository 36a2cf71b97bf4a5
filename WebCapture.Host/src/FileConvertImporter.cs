/*
 * Imports a file into page images through the file-convert factory: the converter that fits the file's
 * type extracts every page as a TIFF image, which is handed on as soon as it is ready.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EVVIVO.FileConvert.Contracts;
using EVVIVO.FileConvert.Factory;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using WebCapture.Contracts;
using WebCapture.Contracts.Image;
using WebCapture.Services;

namespace WebCapture.Host
{
    public class FileConvertImporter : IFileImporter
    {
        public string ImporterLibraryName => "EVVIVO.FileConvert";

        public List<string> SupportedFileTypes { get; } = new List<string>
        {
            ".tif", ".tiff", ".bmp", ".png", ".gif", ".jpg", ".jpeg", ".pdf",
            ".doc", ".docx", ".rtf", ".txt", ".odt", ".html", ".mhtml", ".ppt", ".pptx", ".xls", ".xlsx"
        };

        public List<string> FileTypeFilters { get; } = new List<string>
        {
            "Images|*.tif;*.tiff;*.bmp;*.png;*.gif;*.jpg;*.jpeg",
            "PDF documents|*.pdf",
            "Office documents|*.doc;*.docx;*.rtf;*.txt;*.odt;*.html;*.mhtml;*.ppt;*.pptx;*.xls;*.xlsx"
        };

        public void Begin(Action<IImage> onImageFileAvailables, Action onComplete, Stream imageStream, string fileTypeExtension, CompressionSettings compressionSettings)
        {
            using (var converter = new FileConvertFactory().CreateConverter(imageStream, FileTypeParser.Parse(fileTypeExtension)))
            {
                for (var page = 0; page < converter.GetPageCount(); page++)
                {
                    var pageStream = new MemoryStream();
                    converter.ExtractPageAsImage(pageStream, page, outputFileType: FileType.Tiff);
                    pageStream.Position = 0;
                    onImageFileAvailables(new StreamImage(Guid.NewGuid(), pageStream));
                }
            }
            onComplete();
        }
    }
}

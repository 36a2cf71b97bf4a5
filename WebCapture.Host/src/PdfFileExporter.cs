/*
 * Exports page images as one PDF document: a page for each image, in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EVVIVO.FileConvert.AsposeFileConvert.PDF;
using EVVIVO.FileConvert.Contracts;
using WebCapture.Contracts;
using WebCapture.Contracts.Image;
using WebCapture.Services;

namespace WebCapture.Host
{
    public class PdfFileExporter : IFileExporter
    {
        public string ExporterLibraryName => "EVVIVO.FileConvert.AsposeFileConvert";

        public void Begin(Action<IImage> onComplete, List<Stream> imageStreams)
        {
            using (var pdf = new PDFConverter())
            {
                foreach (var imageStream in imageStreams)
                {
                    using (imageStream)
                    {
                        pdf.InsertPage(imageStream, FileType.Tiff);
                    }
                }

                var output = new MemoryStream();
                pdf.SaveTo(output);
                output.Position = 0;
                onComplete(new StreamImage(Guid.NewGuid(), output));
            }
        }
    }
}

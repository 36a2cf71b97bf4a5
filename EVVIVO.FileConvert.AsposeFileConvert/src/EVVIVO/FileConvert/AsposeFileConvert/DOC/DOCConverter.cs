/*
 * Renders pages of Doc, Docx and Mhtml documents into Jpeg, Jpg or Png images through
 * Aspose.Words, and saves the loaded document as Docx. The constructor sets the shared Aspose
 * license, checks the input type against the supported input table, wraps the caller's stream in a
 * DOCFileContainer and loads the Document from it once. Every later page call reads that Document.
 * Page sizes are always measured at 96 DPI and scale 1, then sized for output by the Utility
 * helpers. The input stream stays open until CloseStream or DisposeStream is called, because
 * Dispose does nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using Contracts.ImageContracts;
using EVVIVO.FileConvert.Contracts;
using FileConvert.Common;
using EVVIVO.FileConvert.Contracts.DOCConvert;
using Aspose.Words;
namespace EVVIVO.FileConvert.AsposeFileConvert.DOC
{
    public class DOCConverter : IDOCConverter
    {
        private const int DEFAULT_RESOLUTION = 96;
        private const float SCALE = 1.0f;

        /// <summary>
        /// Instance field initialisers run before the constructor body, so the constructor's type
        /// check always uses this default table, and assigning SupportedInputFileTypes later does
        /// not affect a document that is already loaded.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedInputFileTypes =
            new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
            {
                { FileType.Docx, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
                { FileType.Doc, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
                { FileType.Mhtml, new List<SupportedFeatures> { SupportedFeatures.Conversion } }
            };

        /// <summary>
        /// These are the output formats ExtractPageAsImage accepts; Utility.GetExtractFileType
        /// receives this table together with the requested type, which may be null.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedOutputFileTypes =
            new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
            {
                { FileType.Jpeg, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
                { FileType.Jpg, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
                { FileType.Png, new List<SupportedFeatures> { SupportedFeatures.Conversion } }
            };

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes
        {
            get { return _supportedInputFileTypes; }
            set { _supportedInputFileTypes = value; }
        }

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes
        {
            get { return _supportedOutputFileTypes; }
            set { _supportedOutputFileTypes = value; }
        }

        /// <summary>
        /// This is always false, so CloseStream and DisposeStream act whether or not
        /// overrideAutoDispose is set.
        /// </summary>
        public bool AutoDisposesStream { get { return false; } }
        public IFileContainer FileContainer { get; set; }
        private static License _license;
        /// <summary>
        /// It is created on first use and kept in a static field, so every DOCConverter reuses the
        /// same License object.
        /// </summary>
        public static License License
        {
            get
            {
                if (_license == null)
                {
                    _license = new License();
                }
                return _license;
            }
        }

        private Document _document;

        public DOCConverter(Stream docStream, FileType fileType)
        {
            // The license gets up to five attempts; each NullReferenceException uses up one
            // attempt, waits one second and writes a warning to the event log under source CS5. If
            // all five fail, the loop ends and construction continues.
            int tryCountMax = 5;

            do
            {
                try
                {
                    License.SetLicense(new MemoryStream(global::AsposeFileConvert.Resources.Aspose_Total));
                }
                catch (System.NullReferenceException exception)
                {
                    tryCountMax--;
                    Thread.Sleep(1000);
                    EventLog.WriteEntry("CS5", exception.ToString(), EventLogEntryType.Warning);
                    continue;
                }

                break;
            } while (tryCountMax > 0);
            // The type is checked before the stream is wrapped or parsed, so an unsupported type
            // such as Png throws before any bytes are read.
            if(SupportedInputFileTypes.ContainsKey(fileType))
            {
                FileContainer = new DOCFileContainer(docStream, fileType);
            }
            else
            {
                throw new System.Exception("Input Filetype is not supported");
            }    
            // The document is loaded once here; page counts, metadata, renders and saves all use
            // this Document rather than reading the stream again.
            _document = new Document(FileContainer.ContainerStream);
        }

        public void ExtractPageAsImage(Stream output,
                                                int index,
                                                double? width,
                                                double? height,
                                                double? zoomFactor = null,
                                                FileType? outputFileType = null,
                                                IImageConvertOptions convertOptions = null)
        {
            // A null outputFileType skips this check and is resolved below from the output table.
            if (outputFileType.HasValue && !Utility.IsSupportedExtractFileType(SupportedOutputFileTypes, outputFileType.Value))
            {
                throw new System.NotSupportedException(
                    string.Format("ExtractPageAsImage is not supported for file type of {0}", outputFileType));
            }

            IGenericConvertOptions genericConvertOptions = convertOptions as IGenericConvertOptions;

            // If no DPI specified - use default constant of 96 DPI
            int dpi = DEFAULT_RESOLUTION;
            // A DPI of zero counts as unset, as do options that are null or do not implement
            // IGenericConvertOptions; for example, DPI 300 gives a bitmap tagged at 300 DPI.
            if (genericConvertOptions != null && genericConvertOptions.DPI != 0)
            {
                dpi = genericConvertOptions.DPI;
            }

            // The native page size is taken at scale 1 and 96 DPI, then passed with that base
            // resolution and the requested width, height, zoom and dpi to GetScaledDimensions,
            // whose result becomes the bitmap size.
            Size size = Utility.GetScaledDimensions(_document.GetPageInfo(index).GetSizeInPixels(SCALE, DEFAULT_RESOLUTION),
                                                    DEFAULT_RESOLUTION,
                                                    width,
                                                    height, zoomFactor, dpi);

            FileType fileType = Utility.GetExtractFileType(SupportedOutputFileTypes, outputFileType);
            using (var bitmap = new Bitmap(size.Width, size.Height))
            {
                bitmap.SetResolution(dpi, dpi);

                // Create canvas to draw component pages on and set modified bitmap as underlying element - in doing so 
                // we ensure that the returned image is the same dimensions that we have specified
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // The canvas is cleared to white first, so areas the render leaves unpainted
                    // are white instead of the new bitmap's transparent default.
                    graphics.Clear(Color.White);

                    // Page index is drawn into the whole bitmap from 0,0; saving happens inside
                    // the Graphics scope, after drawing finishes.
                    _document.RenderToSize(index, graphics, 0, 0, size.Width, size.Height);
                    Utility.TransformAndSaveImage(bitmap, output, size.Width, size.Height, fileType, convertOptions);
                }
            }
        }

        public IPageMetadata GetPageMetadata(int index)
        {
            DOCPageMetadata pageMetadata = new DOCPageMetadata();
            // This is the same 96 DPI, scale 1 measurement that ExtractPageAsImage starts from, so
            // these are unscaled page dimensions; PageColorType is left unset.
            Size size = _document.GetPageInfo(index).GetSizeInPixels(SCALE, DEFAULT_RESOLUTION);
            pageMetadata.PixelWidth = size.Width;
            pageMetadata.PixelHeight = size.Height;

            return pageMetadata;
        }

        public int GetPageCount()
        {
            return _document.PageCount;
        }

        public void SaveTo(Stream output)
        {
            // The output is always Docx, even when the input was Doc or Mhtml.
            _document.Save(output, SaveFormat.Docx);
        }

        public void SaveTo(string fileName)
        {
            _document.Save(fileName, SaveFormat.Docx);
        }

        public void CloseStream(bool overrideAutoDispose = false)
        {
            // AutoDisposesStream is false, so this always closes the stream the caller passed to
            // the constructor.
            if (!AutoDisposesStream || overrideAutoDispose)
            {
                FileContainer.ContainerStream.Close();
            }
        }

        public void DisposeStream(bool overrideAutoDispose = false)
        {
            if (!AutoDisposesStream || overrideAutoDispose)
            {
                FileContainer.ContainerStream.Dispose();
            }
        }

        /// <summary>
        /// This is empty, so disposing the converter leaves the input stream open; call CloseStream
        /// or DisposeStream to release it.
        /// </summary>
        public void Dispose()
        {

        }
        public void InsertPage(Stream page, FileType streamFileType, int? insertIndex)
        {
            throw new System.NotSupportedException("InsertPage is not supported for DOC files");
        }

        public void ExtractPage(Stream output, int index, double? width, double? height, double? zoomFactor = null,
            FileType? outputFileType = null)
        {
            throw new System.NotSupportedException("ExtractPage is not supported for DOC files");
        }

    }
}

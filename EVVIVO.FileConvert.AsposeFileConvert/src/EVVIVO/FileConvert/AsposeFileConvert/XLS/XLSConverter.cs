/*
 * Opens an Excel workbook with Aspose.Cells and exposes it as a sequence of rendered pages. Each
 * worksheet may print to several pages, so the first call that needs page numbers builds a map
 * from each worksheet to its page count. Every later page index is turned into a worksheet and a
 * local page through that map. Pages can be rendered to images, measured, or whole worksheets
 * copied out. The constructor must load the license and the workbook before any other member is
 * used, and Dispose releases the workbook but not the input stream.
 */
using Aspose.Cells;
using EVVIVO.FileConvert.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using FIleConvertContracts = EVVIVO.FIleConvert.Contracts;
using Image = System.Drawing.Image;
using Imaging = System.Drawing.Imaging;
using WriterContracts = Contracts.ImageContracts;

namespace EVVIVO.FileConvert.AsposeFileConvert.XLS
{
    public class XLSConverter : FIleConvertContracts.XLSConvert.IXLSConverter
    {
        /// <summary>
        /// Rendering DPI, shared by the page-count mapping, image rendering and scaling, so all
        /// three agree on page boundaries and pixel sizes.
        /// </summary>
        private const int DEFAULT_RESOLUTION = 96;
        /// <summary>
        /// One license object shared by all instances, created on first access through License.
        /// </summary>
        private static Aspose.Cells.License _license;
        private Aspose.Cells.Workbook _workbook;

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes
        {
            get
            {
                return _supportedInputFileTypes;
            }

            set
            {
                _supportedInputFileTypes = value;
            }
        }

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes
        {
            get
            {
                return _supportedOutputFileTypes;
            }

            set
            {
                _supportedOutputFileTypes = value;
            }
        }

        /// <summary>
        /// Being false, CloseStream and DisposeStream close the container stream even without the
        /// override flag.
        /// </summary>
        public bool AutoDisposesStream
        {
            get
            {
                return false;
            }
        }

        public IFileContainer FileContainer { get; set; }

        public static Aspose.Cells.License License
        {
            get
            {
                if (_license == null)
                {
                    _license = new Aspose.Cells.License();
                }

                return _license;
            }
        }

        /// <summary>
        /// Only Xls and Xlsx pass the constructor's input check.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedInputFileTypes = new Dictionary<FileType, IEnumerable<SupportedFeatures>>
        {
            { FileType.Xls, new List<SupportedFeatures> { SupportedFeatures.Password } },
            { FileType.Xlsx, new List<SupportedFeatures> { SupportedFeatures.Password } }
        };

        /// <summary>
        /// Output types that ExtractPageAsImage accepts and chooses its default from.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedOutputFileTypes = new Dictionary<FileType, IEnumerable<SupportedFeatures>>
        {
            { FileType.Pdf,new List<SupportedFeatures> { SupportedFeatures.Password } },
            { FileType.Tiff, new List<SupportedFeatures> { SupportedFeatures.Password } },
            { FileType.SVG, new List<SupportedFeatures> { SupportedFeatures.Password } }
        };

        /// <summary>
        /// Key is the worksheet index, value is how many pages that worksheet renders to, added in
        /// worksheet order.
        /// </summary>
        private Dictionary<int, int> _mappedWorksheets = new Dictionary<int, int>();
        /// <summary>
        /// True until MapWorksheets has run once, after which counts are read from the map.
        /// </summary>
        private bool _mappingRequired = true;

        public XLSConverter(Stream xlsStream, FileType fileType)
        {
            //Loop for five times until license is loaded
            int i = 5;
            do
            {
                try
                {
                    License.SetLicense(new MemoryStream(global::AsposeFileConvert.Resources.Aspose_Total));

                }
                catch (NullReferenceException e)
                {
                    i--;
                    System.Threading.Thread.Sleep(1000);
                    System.Diagnostics.EventLog.WriteEntry("CS5", e.ToString(), EventLogEntryType.Warning);
                    continue;
                }
                break;
            } while (i > 0);

            // Any type outside Xls and Xlsx throws before the workbook is opened.
            if (SupportedInputFileTypes.ContainsKey(fileType))
            {
                FileContainer = new XLSFileContainer(xlsStream, fileType);
            }
            else
                throw new Exception("Input Filetype is not supported");
            // The workbook reads from the container stream, which stays owned by the caller and
            // open.
            _workbook = new Workbook(FileContainer.ContainerStream);
        }

        public void InsertPage(Stream page, FileType streamFileType, int? insertIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Here index is a worksheet index, not a page index as in ExtractPageAsImage, and the
        /// result is an Xlsx workbook holding that one sheet.
        /// </summary>
        public void ExtractPage(Stream output, int index)
        {
            using (var oWorkbook = new Aspose.Cells.Workbook())
            {
                // A new workbook starts with a default sheet at position 0; the copy goes into an
                // added sheet, and the default one is then removed.
                var res = oWorkbook.Worksheets.Add();
                oWorkbook.Worksheets[res].Copy(_workbook.Worksheets[index]);
                oWorkbook.Worksheets.RemoveAt(0);
                oWorkbook.Save(output, SaveFormat.Xlsx);
            }
        }

        public void ExtractPageAsImage(
              Stream output
            , int index
            , double? width
            , double? height
            , double? zoomFactor = default
            , FileType? outputFileType = default
            , WriterContracts.IImageConvertOptions convertOptions = null)
        {
            // The range is the total page count over all worksheets, so computing it also builds
            // the page map.
            if (index < 0 || index >= GetPageCount())
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            if (outputFileType != null && !global::FileConvert.Common.Utility.IsSupportedExtractFileType(_supportedOutputFileTypes, outputFileType.Value))
            {
                throw new NotSupportedException($"ExtractPageAsImage is not supported for file type of {outputFileType}");
            }

            // The bitmap is null when no worksheet covers the index, and then nothing is written
            // to output.
            using (var bitmap = GetBitmapFromWorkbook(index))
            {
                if (bitmap != null)
                {

                    // Requested width, height or zoom are applied to the bitmap size at 96 DPI.
                    var dimensions = global::FileConvert.Common.Utility.GetScaledDimensions(bitmap.Size, DEFAULT_RESOLUTION, width, height, zoomFactor);
                    // When outputFileType is null, the type is chosen from the supported output
                    // types.
                    var fileType = global::FileConvert.Common.Utility.GetExtractFileType(_supportedOutputFileTypes, outputFileType);

                    global::FileConvert.Common.Utility.TransformAndSaveImage(bitmap, output, dimensions.Width, dimensions.Height, fileType, convertOptions);
                }
            }
        }

        /// <summary>
        /// Options for TIFF at 96 DPI in both directions, used for both counting and rendering.
        /// </summary>
        private Aspose.Cells.Rendering.ImageOrPrintOptions GetRenderOptions()
        {
            Aspose.Cells.Rendering.ImageOrPrintOptions options = new Aspose.Cells.Rendering.ImageOrPrintOptions
            {
                ImageFormat = Imaging.ImageFormat.Tiff,
                HorizontalResolution = DEFAULT_RESOLUTION,
                VerticalResolution = DEFAULT_RESOLUTION
            };
            return options;
        }

        private Aspose.Cells.Rendering.SheetRender GetSheetRender(Aspose.Cells.Worksheet workSheet)
        {
            return new Aspose.Cells.Rendering.SheetRender(workSheet, GetRenderOptions());
        }

        /// <summary>
        /// Turns a workbook-wide page index into a sheet renderer and, through ref, that sheet's
        /// local page index. Sheets with 3 and 2 pages and index 4 trace as 4 ≥ 3 gives 1, then 1
        /// &lt; 2 gives sheet 1, local page 1. Returns null when the index is past the last page.
        /// </summary>
        private Aspose.Cells.Rendering.SheetRender GetSheetRenderByIndex(ref int index)
        {
            if (_mappingRequired)
            {
                MapWorksheets();
            }
            foreach (KeyValuePair<int, int> mappedWorksheet in _mappedWorksheets)
            {
                if (index >= mappedWorksheet.Value)
                {
                    index = index - mappedWorksheet.Value;
                }
                else
                {
                    return GetSheetRender(_workbook.Worksheets[mappedWorksheet.Key]);
                }
            }
            return null;
        }

        private Bitmap GetBitmapFromWorkbook(int index)
        {
            var sheetRender = GetSheetRenderByIndex(ref index);
            // The local index set by the lookup selects the page within that sheet.
            return sheetRender?.ToImage(index);
        }

        /// <summary>
        /// Not range-checked; an index past the last page returns metadata with width and height
        /// left at 0.
        /// </summary>
        public IPageMetadata GetPageMetadata(int index)
        {
            XLSPageMetadata xlsPageMeta = new XLSPageMetadata();
            var sheetRender = GetSheetRenderByIndex(ref index);
            if (sheetRender != null)
            {
                Size pageSize = sheetRender.GetPageSize(index);
                xlsPageMeta.PixelWidth = pageSize.Width;
                xlsPageMeta.PixelHeight = pageSize.Height;
            }
            return xlsPageMeta;
        }

        /// <summary>
        /// Builds one renderer per worksheet to count its pages, which are then stored in worksheet
        /// order. The flag is cleared so this runs at most once per instance.
        /// </summary>
        private void MapWorksheets()
        {
            _mappedWorksheets.Clear();
            for (int i = 0; i < _workbook.Worksheets.Count; i++)
            {
                var sheetRender = GetSheetRender(_workbook.Worksheets[i]);
                _mappedWorksheets.Add(i, sheetRender.PageCount);
            }
            _mappingRequired = false;
        }

        private int GetPageCountFromMappedWorksheets()
        {
            return _mappedWorksheets.Sum(mw => mw.Value);
        }

        /// <summary>
        /// The first call maps the worksheets; later calls only sum the stored counts.
        /// </summary>
        public int GetPageCount()
        {
            if (!_mappingRequired)
            {
                return GetPageCountFromMappedWorksheets();
            }
            MapWorksheets();
            return GetPageCountFromMappedWorksheets();
        }

        /// <summary>
        /// Always saves as Xlsx, even when the input was Xls.
        /// </summary>
        public void SaveTo(Stream output)
        {
            _workbook.Save(output, SaveFormat.Xlsx);
        }

        public void SaveTo(string fileName)
        {
            _workbook.Save(fileName, SaveFormat.Xlsx);
        }

        public void CloseStream(bool overrideAutoDispose = false)
        {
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
        /// Releases only the workbook; the input stream needs CloseStream or DisposeStream.
        /// </summary>
        public void Dispose()
        {
            if (_workbook != null)
            {
                _workbook.Dispose();
            }
        }
    }
}

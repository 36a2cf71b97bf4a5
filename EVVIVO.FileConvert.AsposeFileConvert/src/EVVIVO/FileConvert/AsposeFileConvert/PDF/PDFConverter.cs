/*
 * Wraps one Aspose PDF document held in _document and offers page-level editing on it: text
 * search, joining, splitting, inserting images as pages, and replacing, extracting, removing and
 * moving pages. The constructor applies the Aspose license, then loads or creates the document. It
 * records the caller's stream and the document metadata in FileContainer, which Save later writes
 * back to. Public methods take zero-based page indexes, check them against Pages.Count, and add
 * one before using Aspose's one-based Pages collection. Edits stay in memory until Save or SaveTo
 * is called.
 */
using Aspose.Pdf;
using EVVIVO.ImageConvert.Contracts;
using EVVIVO.FileConvert.Contracts;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using EVVIVO.FIleConvert.Contracts.PDFConvert;
using EVVIVO.FileConvert.Data.PDF;
using Aspose.Pdf.Text;
using Aspose.Pdf.Devices;
using System.IO.MemoryMappedFiles;
using Contracts.PDFConvert;
using Contracts.ImageContracts;
using Contracts.CommonContracts;
using AsposeFileConvert;
using FileConvert.Common;

namespace EVVIVO.FileConvert.AsposeFileConvert.PDF
{
  public partial class PDFConverter : IPDFConverter
  {
    #region fields
    /// <summary>
    /// Points per inch in PDF; dividing pixels by DPI and multiplying by this turns an image size
    /// into a page size in points.
    /// </summary>
    private const int POINT_INCH_CONVERSION = 72;
    /// <summary>
    /// Render resolution used by default when page pixel sizes are measured.
    /// </summary>
    private const int DEFAULT_DPI = 300;
    /// <summary>
    /// Shared by every instance through the License property and created on first access.
    /// </summary>
    private static License _license;
    /// <summary>
    /// The in-memory document that every page operation reads and edits; it is created in the
    /// constructor and released by Dispose.
    /// </summary>
    private Document _document;
    /// <summary>
    /// Features per input type; InsertPage passes this map to Utility.IsSupportedInsertFileType,
    /// which decides whether a Tif or Tiff stream may be inserted.
    /// </summary>
    public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes { get; set; } = new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
    {
      {FileType.Pdf, new List<SupportedFeatures>(){SupportedFeatures.Search, SupportedFeatures.ReturnFiletype} },
      {FileType.Tif, new List<SupportedFeatures>(){SupportedFeatures.Insert} },
      {FileType.Tiff, new List<SupportedFeatures>(){SupportedFeatures.Insert} }
    };

    /// <summary>
    /// Image types pages can be rendered to; GetDevice builds devices only for Png, Jpg, Jpeg, Bmp,
    /// Tif and Tiff and returns null for any other type.
    /// </summary>
    public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes { get; set; } = new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
    {
      {FileType.Jpeg, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Jpg, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Bmp, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Png, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Gif, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Tif, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Tiff, new List<SupportedFeatures>(){SupportedFeatures.Conversion}}
    };
    /// <summary>
    /// Always false, so CloseStream and DisposeStream act on the container stream whatever
    /// overrideAutoDispose is.
    /// </summary>
    public bool AutoDisposesStream { get { return false; } }

    public IFileContainer FileContainer { get; set; }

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
    #endregion
    #region constructors
    public PDFConverter(Stream pdfStream = null, string password = null)
    {
      // Up to five attempts to apply the embedded license; each NullReferenceException uses one
      // attempt, waits one second and logs a warning under the CS5 event source. After the fifth
      // failure the loop ends and construction goes on; any other exception propagates.
      int count = 5;
      do
      {
        try
        {
          License.SetLicense(new MemoryStream(global::AsposeFileConvert.Resources.Aspose_Total));
        }
        catch (NullReferenceException nullExcep)
        {
          count -= 1;
          Thread.Sleep(1000);
          EventLog.WriteEntry("CS5", nullExcep.ToString(), EventLogEntryType.Warning);
          // continue jumps to the while test, so the remaining count is checked before the next
          // attempt.
          continue;
        }
        break;
      } while (count > 0);

      // A null or zero-length stream gives a new blank document and the password is ignored; the
      // password is used only when there is content to open.
      bool hasExistingPDF = pdfStream != null && pdfStream.Length > 0;
      bool hasPassword = password != null;
      _document = hasExistingPDF && hasPassword ? new Document(pdfStream, password)
                : hasExistingPDF ? new Document(pdfStream)
                : new Document();
      // The container keeps the caller's stream, even when it is null, so Save writes back to the
      // stream the document came from.
      FileContainer = new EVVIVO.FileConvert.Data.PDF.PDFFileContainer(pdfStream, PDFUtility.GetFileMetadata(_document));
    }

    #endregion

    /// <summary>
    /// Runs a TextFragmentAbsorber over all pages, treating text as a regular expression when
    /// requested. Each fragment becomes a PDFSearchResult through the implicit operator below.
    /// Several matches on one page give several results with the same page number, and no match
    /// gives an empty list.
    /// </summary>
    public IEnumerable<IPDFSearchResult> Search(string text, bool regularExpression = false)
    {
      List<PDFSearchResult> results = new List<PDFSearchResult>();
      var textAbs = new TextFragmentAbsorber(text);
      TextSearchOptions textSearchOption = new TextSearchOptions(regularExpression);
      textAbs.TextSearchOptions = textSearchOption;
      textAbs.ExtractionOptions.FormattingMode = TextExtractionOptions.TextFormattingMode.Raw;
      _document.Pages.Accept(textAbs);
      foreach (TextFragment result in textAbs.TextFragments)
      {
        results.Add(result);
      }
      return results;
    }

    /// <summary>
    /// Joins specified pdf file with existing pdf file.
    /// </summary>
    /// <param name="pdfStreamInput">Stream of pdf to join.</param>
    public void Join(Stream pdfStreamInput)
    {
      if (pdfStreamInput == null)
      {
        throw new ArgumentNullException(nameof(pdfStreamInput), "Input stream can not be null.");
      }
      // The input document is disposed right after its pages are appended to the end of _document.
      using (var inputDoc = new Document(pdfStreamInput))
      {
        _document.Pages.Add(inputDoc.Pages);
      }
    }


    /// <summary>
    /// Split current document into second specified stream, which pages start from startPage specified.
    /// </summary>
    /// <param name="pdfStreamOutput">Output stream for splited document.</param>
    /// <param name="startPage">Zero based page number of pdf, from which pages will be splited.</param>
    public void Split(Stream pdfStreamOutput, int startPage)
    {
      if (pdfStreamOutput == null)
      {
        throw new ArgumentNullException(nameof(pdfStreamOutput), "Output stream can not be null.");
      }
      // startPage is zero-based and must name an existing page; that page and all pages after it
      // move to the output.
      if (startPage < 0 || startPage >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(startPage));
      }
      // A non-empty output stream is opened as an existing PDF, so the split pages are appended
      // after its own pages; an empty stream starts a new document.
      using (var newDoc = (pdfStreamOutput.Length > 0) ? new Document(pdfStreamOutput) : new Document())
      {
        // One-based loop starting at startPage + 1: with 4 pages and startPage 1, pages 2, 3 and 4
        // are copied.
        for (int i = startPage + 1; i <= _document.Pages.Count; i++)
        {
          newDoc.Pages.Add(_document.Pages[i]);
        }
        // Range(startPage + 1, Count - startPage) yields the same one-based numbers the loop
        // copied, 2, 3 and 4 in the example, and they are deleted only after copying.
        _document.Pages.Delete(Enumerable.Range(startPage + 1, _document.Pages.Count - startPage).ToArray());
        SaveDocument(newDoc, pdfStreamOutput);
      }
    }
    /// <summary>
    /// Rewinds the source and copies it into a new MemoryStream positioned at 0; a null source
    /// gives an empty stream. The PDF image then holds its own data, separate from the stream the
    /// bitmap already read.
    /// </summary>
    private Stream CopyInputStream(Stream inputStream)
    {
      MemoryStream result = new MemoryStream();
      if (inputStream != null)
      {
        if (inputStream.Position != 0)
        {
          inputStream.Position = 0;
        }
        inputStream.CopyTo(result);
        result.Position = 0;
      }
      return result;
    }

    /// <summary>
    /// Decodes the stream as a bitmap only to read its pixel size, resolution and format. It then
    /// inserts a margin-free page sized to the image and places a copy of the original bytes on it.
    /// </summary>
    public void InsertPage(Stream page, FileType streamFileType, int? insertIndex = null)
    {
      if (!Utility.IsSupportedInsertFileType(SupportedInputFileTypes, streamFileType))
      {
        throw new NotSupportedException($"InsertPage is not supported for file format of {streamFileType}");
      }
      using (Bitmap bitmap = (Bitmap)Bitmap.FromStream(page, true, false))
      {
        // GetInsertPageNumber turns the zero-based index into a one-based position and appends
        // when the index is missing or out of range.
        Aspose.Pdf.Page currentPage = _document.Pages.Insert(GetInsertPageNumber(insertIndex));
        currentPage.PageInfo.Margin.Top = 0.0;
        currentPage.PageInfo.Margin.Bottom = 0.0;
        currentPage.PageInfo.Margin.Left = 0.0;
        currentPage.PageInfo.Margin.Right = 0.0;
        // Pixels divided by DPI give inches, and inches times 72 give points: a 2550-pixel-wide
        // scan at 300 DPI is 8.5 in, or 612 pt.
        currentPage.PageInfo.Width = bitmap.Width / bitmap.HorizontalResolution * POINT_INCH_CONVERSION;
        currentPage.PageInfo.Height = bitmap.Height / bitmap.VerticalResolution * POINT_INCH_CONVERSION;
        Aspose.Pdf.Image img = new Aspose.Pdf.Image();
        // One-bit indexed images are flagged as black and white.
        img.IsBlackWhite = bitmap.PixelFormat == PixelFormat.Format1bppIndexed;
        // Bitmap.FromStream has already read through the stream, so the stream is rewound and
        // copied rather than used directly.
        img.ImageStream = CopyInputStream(page);
        currentPage.Paragraphs.Add(img);
      }
    }

    /// <summary>
    /// The index is checked here, so InsertPage's append fallback is never reached. The new page
    /// goes in front of the page at index, pushing that page to one-based index + 2, where it is
    /// deleted. For index 0 the new page becomes page 1, the old page 1 becomes page 2, and page 2
    /// is removed.
    /// </summary>
    public void ReplacePage(Stream input, FileType inputFileType, int index)
    {
      if (index < 0 || index >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(index));
      }
      InsertPage(input, inputFileType, index);
      _document.Pages.Delete(index + 2);
    }

    /// <summary>
    /// Puts the single page into a new document and writes it to output, which must be writable and
    /// not a memory-mapped view.
    /// </summary>
    public void ExtractPage(Stream output, int index)
    {
      if (output == null)
      {
        throw new ArgumentNullException(nameof(output), "Output stream can not be null.");
      }
      if (index < 0 || index >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(index));
      }
      using (var newDoc = new Document())
      {
        newDoc.Pages.Add(_document.Pages[index + 1]);
        SaveDocument(newDoc, output);
      }
    }

    /// <summary>
    /// When output is given, the page is first written there as a one-page PDF and then removed
    /// from this document.
    /// </summary>
    public void RemovePage(int index, Stream output = null)
    {
      if (index < 0 || index >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(index));
      }
      if (output != null)
      {
        ExtractPage(output, index);
      }
      _document.Pages.Delete(index + 1);
    }

    /// <summary>
    /// Works like RemovePage, except that the page is rendered to output as an image through
    /// ExtractPageAsImage before it is deleted.
    /// </summary>
    public void RemovePageAsImage(int index, Stream output = null, double? width = null, double? height = null, double? zoomFactor = null, FileType? outputFileType = null)
    {
      if (index < 0 || index >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(index));
      }
      if (output != null)
      {
        ExtractPageAsImage(output, index, width, height, zoomFactor, outputFileType);
      }
      _document.Pages.Delete(index + 1);
    }

    public void MovePage(int currentIndex, int desiredIndex)
    {
      if (currentIndex < 0 || currentIndex >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(currentIndex));
      }
      if (desiredIndex < 0 || desiredIndex >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(desiredIndex));
      }
      // Inserts the page from currentIndex at the target position, then deletes the original,
      // whose one-based number depends on the direction. Moving 0 to 2 in three pages inserts at
      // position 4, the end, and deletes page 1. Moving 2 to 0 inserts at position 1, which pushes
      // the original to page 4, and page 4 is deleted.
      _document.Pages.Insert(currentIndex > desiredIndex ? desiredIndex + 1 : desiredIndex + 2, _document.Pages[currentIndex + 1]);
      _document.Pages.Delete(currentIndex > desiredIndex ? currentIndex + 2 : currentIndex + 1);
    }

    public int GetPageCount()
    {
      return _document.Pages.Count;
    }

    /// <summary>
    /// Checks the zero-based index and returns the matching one-based Aspose page.
    /// </summary>
    private Aspose.Pdf.Page GetPage(int index)
    {
      if (index < 0 || index >= _document.Pages.Count)
      {
        throw new ArgumentOutOfRangeException(nameof(index));
      }
      return _document.Pages[index + 1];
    }
    /// <summary>
    /// Measures the page by rendering it to PNG in memory at the given DPI and reading the image
    /// size, so each call costs a full page render.
    /// </summary>
    private Size GetPageSizeByPage(Aspose.Pdf.Page page, int resolution = DEFAULT_DPI)
    {
      PngDevice pngDevice = new PngDevice(new Aspose.Pdf.Devices.Resolution(resolution));
      using (MemoryStream imageData = new MemoryStream())
      {
        pngDevice.Process(page, imageData);
        return Utility.GetImageSizeFromStream(imageData);
      }
    }

    /// <summary>
    /// Measures at 72 DPI, where one pixel equals one point, so the sizes come out in PDF points.
    /// </summary>
    public IPageMetadata GetPageMetadata(int index)
    {
      return GetPageMetadata(index, POINT_INCH_CONVERSION);
    }

    public IPageMetadata GetPageMetadata(int index, int resolution = DEFAULT_DPI)
    {
      PDFPageMetadata metaData = new PDFPageMetadata();
      Aspose.Pdf.Page docPage = GetPage(index);
      // Pixel size grows with resolution: a 612 × 792 pt page at 300 DPI renders at about 2550 ×
      // 3300 pixels.
      Size pageSize = GetPageSizeByPage(docPage, resolution);
      metaData.PixelWidth = pageSize.Width;
      metaData.PixelHeight = pageSize.Height;
      metaData.PageColorType = GetColorProperty(docPage.ColorType);
      return metaData;
    }

    public void Save()
    {
      // Writes back into the stream the converter was created with; throws NotSupportedException
      // when that stream is memory-mapped or read-only.
      SaveDocument(_document, FileContainer.ContainerStream);
    }

    private void SaveDocument(Document document, Stream stream)
    {
      if (IsWritableStream(stream))
      {
        document.Save(stream);
      }
      else
      {
        throw new NotSupportedException("The stream used for initializing the document does not support saving.");
      }
    }

    public void SaveTo(Stream output)
    {
      // Unlike Save, this writes directly without the writability check.
      _document.Save(output);
    }

    /// <summary>
    /// Saves the IPDFConverter output to a provided filePath
    /// </summary>
    /// <param name="fileName">The fileName used to save the generated document. Example: "C:\MyDocs\MyFile.pdf"</param>
    public void SaveTo(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
        throw new ArgumentNullException(nameof(fileName));

      _document.Save(fileName);
    }

    public void CloseStream(bool overrideAutoDispose = false)
    {
      if (!AutoDisposesStream || overrideAutoDispose)
      {
        // A null container stream is skipped.
        FileContainer.ContainerStream?.Close();
      }
    }

    public void DisposeStream(bool overrideAutoDispose = false)
    {
      if (!AutoDisposesStream || overrideAutoDispose)
      {
        FileContainer.ContainerStream?.Dispose();
      }
    }

    /// <summary>
    /// Releases only the document; the container stream is left to CloseStream or DisposeStream.
    /// </summary>
    public void Dispose()
    {
      if (_document != null)
      {
        _document.Dispose();
      }
    }

    private bool IsWritableStream(Stream stream)
    {
      // Memory-mapped view streams are refused even when CanWrite is true.
      if (stream is MemoryMappedViewStream || !stream.CanWrite)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// An insertIndex equal to Count is valid and gives Count + 1, an append after the last page.
    /// With 3 pages, 1 becomes 2, 3 becomes 4, and -1 or 7 fall back to 4.
    /// </summary>
    private int GetInsertPageNumber(int? insertIndex)
    {
      //Default to end of page if invalid or unspecified index
      if (insertIndex == null || insertIndex < 0 || insertIndex > _document.Pages.Count)
      {
        return _document.Pages.Count + 1;
      }
      return (int)insertIndex + 1;
    }

    /// <summary>
    /// Chooses the Aspose rendering device for the output type at the given DPI. For TIFF with
    /// options, compression comes from the options, colour depth comes through GetColorDepth, and
    /// margins are zero; without options the plain TiffDevice is used. Types without a case return
    /// null.
    /// </summary>
    private Device GetDevice(FileType fileType, int resolution, AsposeConvertOptions asposeConvertOptions)
    {
      Device asposeDevice = null;
      Aspose.Pdf.Devices.Resolution deviceResolution = new Aspose.Pdf.Devices.Resolution(resolution);
      switch (fileType)
      {
        case FileType.Png:
          asposeDevice = new PngDevice(deviceResolution);
          break;
        case FileType.Jpg:
        case FileType.Jpeg:
          asposeDevice = new JpegDevice(deviceResolution);
          break;
        case FileType.Bmp:
          asposeDevice = new BmpDevice(deviceResolution);
          break;
        case FileType.Tiff:
        case FileType.Tif:
          asposeDevice = asposeConvertOptions != null
                            ? new TiffDevice(deviceResolution,
                                               new TiffSettings(asposeConvertOptions.GetCompressionType(),
                                                                GetColorDepth(asposeConvertOptions.ColorDepth),
                                                                new Margins(0, 0, 0, 0)))
                            : new TiffDevice(deviceResolution);
          break;
      }
      return asposeDevice;
    }

    /// <summary>
    /// Returns the options unchanged when they are already AsposeConvertOptions and converts
    /// GenericConvertOptions with ToDerived. Null or any other options type gives null, which makes
    /// GetDevice build a plain TiffDevice.
    /// </summary>
    private AsposeConvertOptions GetAsposeConvertOptions(IImageConvertOptions options)
    {
      if (options != null)
      {
        if (options is AsposeConvertOptions)
        {
          return options as AsposeConvertOptions;
        }
        else if (options is GenericConvertOptions)
        {
          return (options as GenericConvertOptions).ToDerived<AsposeConvertOptions>();
        }
      }
      return null;
    }

    /// <summary>
    /// Only 1 and 8 bits have their own formats; every other value, such as 0 or 24, falls back to
    /// Default.
    /// </summary>
    private ColorDepth GetColorDepth(int colorDepth)
    {
      var asposeColorDepth = ColorDepth.Default;
      switch (colorDepth)
      {
        case 1:
          asposeColorDepth = ColorDepth.Format1bpp;
          break;
        case 8:
          asposeColorDepth = ColorDepth.Format8bpp;
          break;
      }
      return asposeColorDepth;
    }

    /// <summary>
    /// Aspose colour types other than black-and-white, grayscale and RGB map to Undefined.
    /// </summary>
    private global::Contracts.CommonContracts.ColorProperty GetColorProperty(ColorType asposeColorType)
    {
      var colorProperty = global::Contracts.CommonContracts.ColorProperty.Undefined;
      switch (asposeColorType)
      {
        case ColorType.BlackAndWhite:
          colorProperty = global::Contracts.CommonContracts.ColorProperty.BlackAndWhite;
          break;
        case ColorType.Grayscale:
          colorProperty = global::Contracts.CommonContracts.ColorProperty.Grayscale;
          break;
        case ColorType.Rgb:
          colorProperty = global::Contracts.CommonContracts.ColorProperty.Rgb;
          break;
        default:
          colorProperty = global::Contracts.CommonContracts.ColorProperty.Undefined;
          break;
      }
      return colorProperty;
    }
  }

  /// <summary>
  /// Search hit that carries only the one-based page number of the matched fragment; the implicit
  /// conversion lets Search add TextFragment objects directly to a result list.
  /// </summary>
  public class PDFSearchResult : IPDFSearchResult
  {
    public int PageNumber { get; set; }

    public static implicit operator PDFSearchResult(TextFragment fragment)
    {
      return new PDFSearchResult()
      {
        PageNumber = fragment.Page.Number
      };
    }
  }
}

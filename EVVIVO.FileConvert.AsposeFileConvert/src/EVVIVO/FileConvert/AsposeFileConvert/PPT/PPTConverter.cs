/*
 * Wraps an Aspose presentation loaded from a PowerPoint stream so it can count slides, report
 * slide pixel size, render a slide as an image and save as PPTX. The constructor applies the
 * license and checks the input type. It then stores the stream in a PPTFileContainer and loads the
 * presentation from that container's stream, so the container must exist first. Inserting pages
 * and extracting them as documents are not supported and throw.
 */
using Aspose.Slides;
using EVVIVO.FileConvert.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Contracts;
using Contracts.ImageContracts;
using Contracts.CommonContracts;
using Contracts.PPTConvert;
using FileConvert.Common;

namespace EVVIVO.FileConvert.AsposeFileConvert.PPT
{
  public class PPTConverter : IPPTConverter
  {
    #region fields
    private static License _license;
    private Presentation _presentation;
    /// <summary>
    /// Slide sizes are in points; multiplying by this factor gives the pixel size used for
    /// thumbnails, so a 720 × 540 pt slide becomes 5760 × 4320.
    /// </summary>
    private const double POINT_PIXEL_CONVERSION = 8.0;

    public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes { get; set; } = new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
    {
      {FileType.Ppt, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Pptx, new List<SupportedFeatures>(){SupportedFeatures.Conversion}}
    };

    public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes { get; set; } = new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
    {
     {FileType.Png, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Tif, new List<SupportedFeatures>(){SupportedFeatures.Conversion}},
      {FileType.Tiff, new List<SupportedFeatures>(){SupportedFeatures.Conversion}}
    };

    public bool AutoDisposesStream { get { return false; } }

    public IFileContainer FileContainer { get; set; }

    public static License License
    {
      get
      {
        if(_license == null)
        {
          _license = new License();
        }
        return _license;
      }
    }
    #endregion
    #region constructors

    public PPTConverter(Stream docStream, FileType fileType)
    {

      // The same license retry as in PDFConverter: five attempts, with a one-second wait and an
      // event-log warning after each NullReferenceException.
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
          continue;
        }
        break;
      } while (count > 0);

      // Only Ppt and Pptx are accepted; any other type throws before a container or presentation
      // is created.
      if (SupportedInputFileTypes.ContainsKey(fileType))
      {
        FileContainer = new PPTFileContainer(docStream, fileType);
      }
      else
      {
        throw new Exception("Input Filetype is not supported");
      }
      _presentation = new Presentation(FileContainer.ContainerStream);
    }


    #endregion

    /// <summary>
    /// Checks the requested output type when one is given. It scales the slide size by width,
    /// height or zoom through Utility.GetScaledDimensions, renders a thumbnail at that size and
    /// passes it to Utility for format conversion and saving. index goes straight to Slides, so it
    /// is zero-based.
    /// </summary>
    public void ExtractPageAsImage(Stream output, int index, double? width, double? height, double? zoomFactor = null, FileType? outputFileType = null, IImageConvertOptions convertOptions = null)
    {
      if (outputFileType != null)
      {
        if (!Utility.IsSupportedExtractFileType(SupportedOutputFileTypes, (FileType)outputFileType))
        {
          throw new NotSupportedException($"ExtractPageAsImage is not supported for file type of {outputFileType}");
        }
      }
      Size bitmapSize = Utility.GetScaledDimensions(GetPageSize(), (int)POINT_PIXEL_CONVERSION, width, height, zoomFactor);
      // When outputFileType is null, Utility picks the type from the supported output types.
      FileType extractFileType = Utility.GetExtractFileType(SupportedOutputFileTypes, outputFileType);
      using (Bitmap bitmap = _presentation.Slides[index].GetThumbnail(bitmapSize))
      {
        Utility.TransformAndSaveImage(bitmap, output, bitmapSize.Width, bitmapSize.Height, extractFileType, convertOptions);
      }

    }

    /// <summary>
    /// Uses the presentation-wide slide size, so the result is the same for every slide.
    /// </summary>
    private Size GetPageSize()
    {
      return new Size((int)(_presentation.SlideSize.Size.Width * POINT_PIXEL_CONVERSION),
              (int)(_presentation.SlideSize.Size.Height * POINT_PIXEL_CONVERSION));
    }

    /// <summary>
    /// index is not used; every slide reports the same pixel size from GetPageSize.
    /// </summary>
    public IPageMetadata GetPageMetadata(int index)
    {
      PPTPageMetadata metaData = new PPTPageMetadata();
      Size pageSize = GetPageSize();
      metaData.PixelWidth = pageSize.Width;
      metaData.PixelHeight = pageSize.Height;

      return metaData;
    }
    public int GetPageCount()
    {
      // A presentation that was never loaded counts as zero slides.
      if (_presentation == null)
        return 0;
      return _presentation.Slides.Count;
    }


    public void SaveTo(Stream output)
    {
      // Always saves as PPTX, even when the input was PPT.
      _presentation.Save(output, Aspose.Slides.Export.SaveFormat.Pptx);
    }

    /// <summary>
    /// Saves the presentation to a provided filePath
    /// </summary>
    /// <param name="fileName">The fileName used to save the generated document. Example: "C:\MyDocs\MyFile.pptx"</param>
    public void SaveTo(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
        throw new ArgumentNullException(nameof(fileName));

      _presentation.Save(fileName, Aspose.Slides.Export.SaveFormat.Pptx);
    }

    public void CloseStream(bool overrideAutoDispose = false)
    {
      // AutoDisposesStream is false, so the container stream is always closed here.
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
    /// Releases only the presentation; the container stream is closed or disposed separately.
    /// </summary>
    public void Dispose()
    {
      if (_presentation != null)
      {
        _presentation.Dispose();
      }
    }

    /// <summary>
    /// Always throws NotSupportedException, as does ExtractPage below.
    /// </summary>
    public void InsertPage(Stream page, FileType streamFileType, int? insertIndex)
    {
      throw new NotSupportedException();
    }

    public void ExtractPage(Stream output, int index, double? width, double? height, double? zoomFactor = null, FileType? outputFileType = null)
    {
      throw new NotSupportedException();
    }
  }
}

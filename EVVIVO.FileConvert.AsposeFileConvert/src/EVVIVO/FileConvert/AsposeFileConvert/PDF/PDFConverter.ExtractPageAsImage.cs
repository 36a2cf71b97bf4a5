using System;
using System.Drawing;
using System.IO;
using AsposeFileConvert;
using Contracts.ImageContracts;
using EVVIVO.FileConvert.Contracts;
using FileConvert.Common;

namespace EVVIVO.FileConvert.AsposeFileConvert.PDF
{
  public partial class PDFConverter
  {
    /// <summary>
    /// Renders a page through the device of the output type at the DPI of the options (300 by default), then scales it.
    /// </summary>
    public void ExtractPageAsImage(Stream output, int index, double? width = null, double? height = null, double? zoomFactor = null, FileType? outputFileType = null, IImageConvertOptions convertOptions = null)
    {
      if (outputFileType.HasValue && !Utility.IsSupportedExtractFileType(SupportedOutputFileTypes, outputFileType.Value))
      {
        throw new NotSupportedException($"ExtractPageAsImage is not supported for file type of {outputFileType}");
      }
      Aspose.Pdf.Page page = GetPage(index);
      AsposeConvertOptions asposeConvertOptions = GetAsposeConvertOptions(convertOptions);
      int resolution = asposeConvertOptions != null && asposeConvertOptions.DPI != 0 ? asposeConvertOptions.DPI : DEFAULT_DPI;
      FileType fileType = Utility.GetExtractFileType(SupportedOutputFileTypes, outputFileType);
      using (MemoryStream imageData = new MemoryStream())
      {
        GetDevice(fileType, resolution, asposeConvertOptions).Process(page, imageData);
        imageData.Position = 0;
        using (Bitmap bitmap = (Bitmap)Bitmap.FromStream(imageData))
        {
          Size size = Utility.GetScaledDimensions(bitmap.Size, resolution, width, height, zoomFactor);
          Utility.TransformAndSaveImage(bitmap, output, size.Width, size.Height, fileType, convertOptions);
        }
      }
    }
  }
}

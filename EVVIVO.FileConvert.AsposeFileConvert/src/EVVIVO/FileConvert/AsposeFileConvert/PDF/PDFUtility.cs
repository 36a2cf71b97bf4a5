/*
 * Builds file metadata from the information fields of a PDF document.
 */
using EVVIVO.FileConvert.Contracts;
using EVVIVO.FIleConvert.Contracts.PDFConvert;
using EVVIVO.FileConvert.Data.PDF;

namespace EVVIVO.FileConvert.AsposeFileConvert.PDF
{
  public static class PDFUtility
  {
    /// <summary>
    /// A null document gives empty metadata with no FileType set; otherwise FileType is Pdf and the
    /// descriptive fields are copied.
    /// </summary>
    public static IPDFFileMetadata GetFileMetadata(Aspose.Pdf.Document document)
    {
      if (document == null)
      {
        return new PDFFileMetadata();
      }
      return new PDFFileMetadata()
      {
        FileType = FileType.Pdf,
        Author = document.Info.Author,
        Creator = document.Info.Creator,
        Keywords = document.Info.Keywords,
        Producer = document.Info.Producer,
        Subject = document.Info.Subject,
        Title = document.Info.Title
      };
    }
  }
}

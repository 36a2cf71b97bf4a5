/*
 * Records one processed file: its library, name and extension, and how many pages were imported
 * from it.
 */
namespace WebCapture.Contracts.Domain
{
   public class FileProcessingRecord
   {
      public string LibraryName { get; set; }
      public string FileName { get; set; }
      public string FileExtension { get; set; }
      public int ImportedPageCount { get; set; }
   }
}

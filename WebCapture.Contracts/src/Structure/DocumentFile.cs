/*
 * Pairs a document stream with its file type and defaults that type when none is given.
 */
namespace WebCapture.Contracts.Structure
{
   using System;
   using System.IO;

   public class DocumentFile
   {
      public Stream DocumentStream { get; set; }
      public string FileType { get; set; }

      public DocumentFile(Stream documentStream, string fileType)
      {
         this.DocumentStream = documentStream;

         // A null, empty or whitespace type becomes ".tiff"; for example "  " gives ".tiff", while
         // ".pdf" is kept as given.
         if (String.IsNullOrWhiteSpace(fileType))
            this.FileType = ".tiff";
         else
            this.FileType = fileType;
      }
   }
}

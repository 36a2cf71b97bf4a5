/*
 * Holds one barcode result: its name, an optional content type id and its value. The single
 * constructor copies all three unchanged.
 */
namespace WebCapture.Contracts
{
   using System;

   public class DetectedBarcode
   {
      public string Name { get; set; }
      public Guid? ContentTypeId { get; set; }
      public string Value { get; set; }

      public DetectedBarcode(string name, Guid? contentTypeId, string value)
      {
         this.Name = name;
         this.ContentTypeId = contentTypeId;
         this.Value = value;
      }
   }
}

/*
 * Describes one page image: its position in the document, capture time, id and optional metadata.
 * Clone copies all four.
 */
namespace WebCapture.Contracts.Structure
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics;
   using System.Linq;

   /// <summary>
   /// The debugger shows each page as its id and order, for example Order=3.
   /// </summary>
   [DebuggerDisplay("ID={PageImageId},Order={PageOrder}")]
   public class PageImage
   {
      public uint PageOrder { set; get; }

      public DateTime Captured { get; set; }
      public Guid PageImageId { set; get; }
      public List<MetadataField> Metadata { set; get; }

      /// <summary>
      /// Metadata is cloned item by item, and the ?. keeps a null Metadata null instead of
      /// throwing.
      /// </summary>
      public PageImage Clone()
      {
         return new PageImage
                   {
                      PageOrder = PageOrder,
                      Captured = Captured,
                      PageImageId = PageImageId,
                      Metadata = Metadata?.Select(m => m.Clone()).ToList()
                   };
      }
   }
}

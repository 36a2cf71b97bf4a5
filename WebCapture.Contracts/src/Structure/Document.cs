/*
 * Models one document in a batch: its ordered pages, file ids, metadata fields and display
 * details. Clone yields an independent copy, so a caller can change the copy without affecting the
 * source.
 */
namespace WebCapture.Contracts.Structure
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   public class Document
   {
      /// <summary>
      /// Enabled starts true and is not set by the constructor, so an object initializer may
      /// override it.
      /// </summary>
      public bool Enabled { set; get; } = true;

      /// <summary>
      /// Starts all three lists empty rather than null, so callers can add items at once and Clone
      /// can project them without a null check.
      /// </summary>
      public Document()
      {
         this.Pages = new List<PageImage>();
         this.DocumentFileIds = new List<Guid>();
         this.Metadata = new List<MetadataField>();
      }

      public List<PageImage> Pages { set; get; }

      public List<Guid> DocumentFileIds { set; get; }

      public Guid DocumentId { set; get; }
      public string ContentTypeId { set; get; }
      public List<MetadataField> Metadata { set; get; }
      public bool MarkedAsIndexed { set; get; }
      public string DocumentName { set; get; }

      public string DocumentIconClass { set; get; }
      public bool SkippedConversion { get; set; }

      /// <summary>
      /// Pages and Metadata are cloned item by item, and the Guid file ids are copied into a new
      /// list. Scalars and strings are assigned as they are. If any of the three lists was set to
      /// null after construction, the Select call throws.
      /// </summary>
      public Document Clone()
      {
         return new Document
                   {
                      Pages = this.Pages.Select(p => p.Clone()).ToList(),
                      DocumentFileIds = this.DocumentFileIds.Select(dfi => dfi).ToList(),
                      DocumentId = this.DocumentId,
                      ContentTypeId = this.ContentTypeId,
                      Metadata = this.Metadata.Select(m => m.Clone()).ToList(),
                      MarkedAsIndexed = this.MarkedAsIndexed,
                      DocumentName = this.DocumentName,
                      Enabled = this.Enabled,
                      DocumentIconClass = this.DocumentIconClass,
                      SkippedConversion = this.SkippedConversion
                   };
      }
   }
}

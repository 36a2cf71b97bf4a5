/*
 * Models a scan batch as a named, timestamped container of metadata fields and documents with a
 * shared scan profile, plus a wrapper pairing a batch with its own lock object and two small
 * status payloads.
 */
namespace WebCapture.Contracts.Structure
{
   using System;
   using System.Collections.Generic;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;
   using System.Linq;

   public class Batch
   {
      private DateTime _creationDate = DateTime.UtcNow;

      public Batch()
      {
         // The default name is the UTC time to the millisecond, so batches created in the same
         // millisecond share a name.
         this.BatchName = DateTime.UtcNow.ToString("yyyyMMdd-HHmmssfff");
         this.Metadata = new List<MetadataField>();
         this.Documents = new List<Document>();
      }

      public string BatchName { set; get; }
      public BatchStatus Status { set; get; }
      public string StatusInformation { set; get; }
      public string ContentTypeId { set; get; }
      public List<MetadataField> Metadata { set; get; } 
      public List<Document> Documents { set; get; }
      public ScanProfile Profile { set; get; }


      public string CreationDate {
         get
         {
            // Uses the current culture's short formats, which drop seconds, so reading and writing
            // back loses precision.
            return string.Format("{0} {1}", this._creationDate.ToShortDateString(), this._creationDate.ToShortTimeString());
         }
         // Blank input resets to the current UTC time; other text goes through culture-sensitive
         // DateTime.Parse.
         set => this._creationDate = string.IsNullOrWhiteSpace(value) ? DateTime.UtcNow : DateTime.Parse(value); }


      public Batch Clone()
      {
         // Copies metadata and documents element by element, shares the profile by reference, and
         // copies the raw timestamp directly to skip the lossy string round trip.
         return new Batch
                   {
                      BatchName = this.BatchName,
                      Status = this.Status,
                      StatusInformation = this.StatusInformation,
                      ContentTypeId = this.ContentTypeId,
                      Metadata = this.Metadata.Select(m => m.Clone()).ToList(),
                      Documents = this.Documents.Select(p => p.Clone()).ToList(),
                      Profile = this.Profile,
                      _creationDate = this._creationDate
                   };
      }
   }

   public class BatchLockingStructure
   {
      public object BatchLock { set; get; }
      public Batch Batch { set; get; }
      public BatchLockingStructure(Batch Batch)
      {
         this.BatchLock = new object();
         this.Batch = Batch;
      }
   }

   public class BatchStatusErrorInformation
   {
      public string Exception { get; set; }
   }

   public class BatchStatusUploadInformation
   {
      public int UploadProgress { get; set; }
   }
}

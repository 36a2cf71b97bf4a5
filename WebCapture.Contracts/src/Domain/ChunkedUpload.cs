/*
 * Describes one chunk of a batch upload. It holds the stream the chunk belongs to, its Position
 * among TotalChunks and its raw bytes in Data. It also carries the batch's id, name, hash, size
 * and release target.
 */
namespace WebCapture.Contracts.Domain
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;

   public class ChunkedUpload: IChunkedUpload
   {
      public Guid StreamID { get; set; }
      
      public long Position { get; set; }

      public long TotalChunks { get; set; }

      public String BatchHash { get; set; }

      public ReleaseTarget Target { get; set; }

      public byte[] Data { get; set; }

      public String BatchName { get; set; }

      public Guid BatchID { get; set; }

      public long BatchSize { get; set; }
   }
}

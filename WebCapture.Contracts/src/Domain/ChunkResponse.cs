/*
 * Reports the outcome of one upload chunk. Each new instance gets a fresh random StreamID and
 * starts as a success with status OK until a caller changes it.
 */
namespace WebCapture.Contracts.Domain
{
   using System;
   using System.Net;
   
   public class ChunkResponse: IChunkResponse
   {

      public ChunkResponse()
      {
         this.StreamID = Guid.NewGuid();
      }   

      public Guid StreamID { get; set; }
      
      public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;

      public bool IsSuccess { get; set; } = true;

      public Exception Ex { get; set; }
   }
}

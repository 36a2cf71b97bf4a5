/*
 * Returns every Batch known to an instance as a list. EventId is preset to GetAllBatches.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using System.Collections.Generic;
   using Structure;

   public class GetAllBatchesEvent : IEvent
   {
      public Guid InstanceId { set; get; }
      public List<Batch> Batches { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.GetAllBatches;
   }
}

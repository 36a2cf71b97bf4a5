/*
 * Static helpers over BatchLogic and DocumentLogic that cast the ICluster to Cluster, which throws
 * for any other implementation, and return only the payload of each result.
 */
using System;
using Capture.Core.Data.Configuration;

namespace Capture.Core.Data.WorkItems
{
  using Capture.Core.Data.Api.WorkItems;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.WorkItems;

  public class WorkItemsWrapper
  {
    public static Capture.Core.Data.Api.WorkItems.Batch SetBatch(ICluster cluster, Capture.Core.Data.Api.WorkItems.Batch batch, ItemStatus? status = default(ItemStatus?), IActivity step = null, DateTime? dueDate = null)
    {
      // With no status given, a batch with no step becomes Complete and a batch given a step
      // becomes New; an explicit status wins in both cases.
      var statusLocal = status ?? (step == null ? ItemStatus.Complete : ItemStatus.New);
      // With no step, Guid.Empty is sent as the activity id rather than null.
      Guid? activityId = step == null ? Guid.Empty : (Guid?)step.ID;

      var result = BatchLogic.Set((Cluster)cluster, batch, statusLocal, activityId, dueDate);

      return result.Payload;
    }

    public static Capture.Core.Data.Api.WorkItems.Batch Move(ICluster cluster, Capture.Core.Data.Api.WorkItems.Batch fromBatch, Capture.Core.Data.Api.WorkItems.Document document, Capture.Core.Data.Api.WorkItems.Batch toBatch, int? newLocation)
    {
      return DocumentLogic.Move(cluster: (Cluster)cluster, fromBatch: fromBatch, document: document, toBatch: toBatch, newLocation: newLocation).Payload;
    }

    public static Capture.Core.Data.Api.WorkItems.Batch Move(ICluster cluster, Capture.Core.Data.Api.WorkItems.Batch batch, Capture.Core.Data.Api.WorkItems.Document document, int? newLocation)
    {
      // Moves a document within one batch by passing null as the target batch.
      return DocumentLogic.Move(cluster: (Cluster)cluster, fromBatch: batch, document: document, toBatch: null, newLocation: newLocation).Payload;
    }
  }
}

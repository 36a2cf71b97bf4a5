// ReSharper disable ConvertIfStatementToReturnStatement

namespace Capture.Core.Data.WorkItems
{
  using System;
  using System.Linq;
  using System.Data.SqlClient;

  using Capture.Core.Data.Access;
  using Capture.Core.Data.Configuration;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Jobs;
  
  public static class WorkItemUtility
  {
    public static Capture.Core.Data.Api.WorkItems.Batch EnsureBatch(ICluster cluster, Guid batchId, string userToken)
    {
      // try to load the batch. note: we do want to see the batch if there is a lock on it. we might want to set it to available.
      return BatchLogic.Get(cluster: (Cluster)cluster, batchId: batchId, userToken: userToken).Payload.FirstOrDefault();
    }
    
    public static Capture.Core.Data.Api.WorkItems.Document EnsureDocument(ICluster cluster, Guid batchId, Guid documentId)
    {
      var batch = WorkItemUtility.EnsureBatch((Cluster)cluster, batchId, null);

      // try to load the document. note: we don't want to see the document if there is a lock on it. we are setting the status to done, not closed.
      return DocumentLogic.Get(cluster: (Cluster)cluster, batch: batch, documentId: documentId).Payload.FirstOrDefault();
    }

    public static Capture.Core.Data.Api.Jobs.ScheduledJob EnsureScheduledJob(ICluster cluster, Guid? jobScriptId, Guid? jobScheduleId, Guid? scheduledJobId)
    {
      return ScheduledJobLogic.Get(cluster: (Cluster)cluster, jobScriptId: jobScriptId, jobScheduleId: jobScheduleId, scheduledJobId: scheduledJobId).Payload.FirstOrDefault();
    }
  }
}

using System;
using System.Linq;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.WorkItems;
using Capture.Core.DataLayer;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class QueueTests
    {
        [Fact]
        public void TheWorkQueueIsSearchedByFilterOrderedAndPagedAndSuspendedBatchesAreFoundAsSuch()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batches = new[] { 30, 10, 20 }.Select(sla =>
                {
                    var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch " + sla, sla).Payload;
                    BatchLogic.Save(cluster, batch);
                    return batch;
                }).ToArray();
                BatchLogic.Suspend(cluster, batches[2]);

                var page = WorkQueueLogic.Search(cluster, workItemType: WorkItemType.Batch, activityName: "Classify",
                    orderByColumn: "DueDate", orderByDirection: "DESC", pageSize: 2, pageNumber: 1).Payload;
                Assert.Equal(new[] { batches[0].Id, batches[2].Id }, page.Select(w => w.ItemId));
                Assert.Equal(batches[1].Id, WorkQueueLogic.Search(cluster, orderByColumn: "DueDate", pageSize: 2, pageNumber: 1).Payload.First().ItemId);
                Assert.Equal(3, WorkQueueLogic.SearchCount(cluster, activityId: workflow.Classify.Id).Payload);
                Assert.Equal(batches[2].Id, WorkQueueLogic.Search(cluster, suspended: true).Payload.Single().ItemId);
                Assert.Empty(WorkQueueLogic.Search(cluster, activityName: "Verify").Payload);
            }
        }
    }
}

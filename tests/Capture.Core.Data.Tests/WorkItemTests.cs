using System.Linq;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.WorkItems;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class WorkItemTests
    {
        [Fact]
        public void ABatchLockedByOneUserIsRefusedToAnotherAndAnUnlockedBatchRefusesChanges()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload;
                BatchLogic.Save(cluster, batch);
                Assert.False(BatchLogic.Lock(cluster, batch, false, "user-a").HasErrors());

                var other = BatchLogic.Get(cluster, batch.Id, "user-b").Payload.Single();
                Assert.Equal("user-a", other.LockedUserToken);
                Assert.True(BatchLogic.Lock(cluster, other, false, "user-b").HasErrors());

                Assert.True(BatchLogic.Unlock(cluster, batch, false, true).Payload);
                Assert.True(DocumentLogic.Add(cluster, batch, null, null, null, null, null, null).HasErrors());
                Assert.False(BatchLogic.Lock(cluster, other, false, "user-b").HasErrors());
                BatchLogic.Release(cluster, other);
                Assert.Null(cluster.CoreDB.GetWorkQueueItems(WorkItemType.Batch, batch.Id).Single().UserToken);
            }
        }
    }
}

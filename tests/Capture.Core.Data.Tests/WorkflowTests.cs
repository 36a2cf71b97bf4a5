using System.Linq;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.WorkItems;
using Capture.Core.DataLayer;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class WorkflowTests
    {
        [Fact]
        public void AWorkflowCheckedOutToOneTokenIsRefusedToAnotherAndItsCheckInMovesTheBatchesInFlight()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload;
                BatchLogic.Save(cluster, batch);

                var draft = ActivityProcessLogic.CheckOut(cluster, workflow.Process, null, "token-a").Payload;
                Assert.Equal(2, draft.Version);
                Assert.Null(ActivityProcessLogic.CheckOut(cluster, workflow.Process, null, "token-b").Payload);
                Assert.True(ActivityProcessLogic.CheckIn(cluster, draft, null, "token-b", null, null).HasErrors());

                var verify = draft.Activities.Single(a => a.Name == "Verify");
                Assert.False(ActivityProcessLogic.CheckIn(cluster, draft, null, "token-a", true, verify).HasErrors());
                Assert.Equal(verify.Id, WorkQueueLogic.Search(cluster, itemId: batch.Id).Payload.Single().ActivityId);
                Assert.Equal(2, ActivityProcessLogic.Get(cluster, name: "Entry Process").Payload.Single().Version);
            }
        }

        [Fact]
        public void AWorkflowIsCopiedWithItsStepsAndTheCopyRemoved()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var copy = ActivityProcessLogic.Copy(cluster, workflow.Process, null, "Copy", null).Payload;
                Assert.Equal(new[] { "Classify", "Verify" }, copy.Activities.Select(a => a.Name).OrderBy(n => n));
                Assert.Equal("Classify", copy.Activities.Single(a => a.Id == copy.FirstActivityID).Name);

                var step = ActivityLogic.Set(cluster, copy.Activities.First(), null, null, null, null, (short?)3, null, null, null).Payload;
                Assert.Equal(3, ActivityLogic.Get(cluster, null, copy.Id, null, step.Id).Payload.Single().RetryCount);

                Assert.False(ActivityProcessLogic.Remove(cluster, copy, null, true).HasErrors());
                Assert.Empty(ActivityProcessLogic.Get(cluster, copy.Id).Payload);
                Assert.Empty(ActivityLogic.Get(cluster, null, copy.Id, null, null).Payload);
                BatchLogic.Save(cluster, BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload);
                Assert.True(ActivityProcessLogic.Remove(cluster, workflow.Process, null, true).HasErrors());
            }
        }
    }
}

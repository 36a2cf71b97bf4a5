using System.Linq;
using Capture.Core.Data.Configuration;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class RoleTests
    {
        [Fact]
        public void ARoleIsAddedChangedAndRemovedOnlyWhenNoStepDefinitionUsesIt()
        {
            using (var workflow = new Workflow())
            {
                var role = RoleLogic.Add(workflow.Cluster, defaultWorkflowThreads: 2, defaultPollingInterval: 5, name: "Export", defaultJobThreads: 1).Payload;
                role.DefaultPollInterval = 7;
                RoleLogic.Set(workflow.Cluster, role: role);
                Assert.Equal(7, RoleLogic.Get(workflow.NewCluster(), id: role.Id, name: null).Payload.Single().DefaultPollInterval);

                var used = RoleLogic.Get(workflow.Cluster, id: null, name: "Scanner").Payload.Single();
                Assert.True(RoleLogic.Remove(workflow.Cluster, role: used).HasError());
                Assert.False(RoleLogic.Remove(workflow.Cluster, role: role).HasError());
                Assert.Empty(RoleLogic.Get(workflow.NewCluster(), id: role.Id, name: null).Payload);
                Assert.True(RoleLogic.Set(workflow.Cluster, role: role).HasError());
            }
        }
    }
}

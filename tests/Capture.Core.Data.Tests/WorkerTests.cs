using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Capture.Core.Data.Configuration;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class WorkerTests
    {
        [Fact]
        public void AWorkerIsAddedChangedAndSyncedByADirectiveThatItConfirms()
        {
            using (var workflow = new Workflow())
            {
                var role = RoleLogic.Get(workflow.Cluster, id: workflow.RoleId, name: null).Payload.Single();
                var worker = WorkerLogic.Add(workflow.Cluster, role, (short)2, 1, (short)1, "host", "worker").Payload;
                worker.Threads = 4;
                WorkerLogic.Set(workflow.Cluster, worker);
                Assert.Equal(4, WorkerLogic.Get(workflow.NewCluster(), worker.Id, "host", "worker").Payload.Single().Threads);

                Assert.True(WorkerLogic.Sync(workflow.Cluster, worker).Payload);
                var coreDb = workflow.Cluster.CoreDB;
                Assert.Equal("refreshworkerconfig", coreDb.GetSystemDirectives(coreDb, "host:worker", false).Single().Action);
                Assert.False(WorkerLogic.Sync(workflow.Cluster, workerId: worker.Id, waitForConfirmation: true).Payload);

                var synced = false;
                var service = Task.Run(() =>
                {
                    while (!synced)
                    {
                        foreach (SystemDirective directive in coreDb.GetSystemDirectives(coreDb, "host:worker", false))
                        {
                            directive.Received = true;
                            directive.UpdateInDB();
                        }
                        Thread.Sleep(100);
                    }
                });
                Assert.True(WorkerLogic.Sync(workflow.Cluster, workerId: worker.Id, waitForConfirmation: true).Payload);
                synced = true;
                service.Wait();

                WorkerLogic.Remove(workflow.Cluster, worker);
                Assert.True(WorkerLogic.Sync(workflow.Cluster, workerId: worker.Id).HasError());
                Assert.True(WorkerLogic.Add(workflow.Cluster, new Api.Configuration.Role(), (short)1, 1, (short)1, "host", "other").HasError());
            }
        }
    }
}

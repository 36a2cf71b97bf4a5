using System;
using System.Linq;
using CoreServiceTypes.Common;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class RoleTests
    {
        private readonly StartedBackEnd _backEnd;

        public RoleTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        [Fact]
        public void ARoleAndItsWorkerAreAddedChangedSyncedAndRemoved()
        {
            var role = Service.AddRole(2, 5, "Exporter", 1).Data;
            role.DefaultPollInterval = 7;
            Service.SetRole(role);
            Assert.Equal(7, Service.GetRole(null, "Exporter").Data.Single().DefaultPollInterval);

            var worker = Service.AddWorkerById(role, 2, 5, 1, null, "export-host", "Exporter").Data;
            worker.Threads = 4;
            Service.SetWorker(worker);
            Assert.Equal(4, Service.GetWorker(null, "export-host", "Exporter").Data.Single().Threads);
            Assert.True(Service.SyncWorkerById(worker.Id, false).Data);
            Assert.True(Service.SyncWorkerByObject(worker, null).Data);

            Assert.Equal(OperationResultState.Success, Service.RemoveWorker(worker).State);
            Assert.Empty(Service.GetWorker(worker.Id, null, null).Data);
            Assert.Equal(OperationResultState.Error, Service.RemoveWorker(worker).State);
            Assert.True(Service.RemoveRole(role).Data);
            Assert.Empty(Service.GetRole(role.Id, null).Data);
        }

        [Fact]
        public void AServiceEndpointIsAddedChangedAndRemovedByItselfOrByItsNames()
        {
            var endpoint = Service.AddServiceEndpointExplicit("endpoint-host", "Exporter", "/tmp/a").Data;
            Assert.Null(Service.AddServiceEndpointExplicit("endpoint-host", "Exporter", "/tmp/b").Data);
            endpoint.TempDirectory = "/tmp/c";
            Service.SetServiceEndpoint(endpoint);
            Assert.Equal("/tmp/c", Service.GetServiceEndpoint(endpoint.Id, null, null).Data.Single().TempDirectory);

            Service.RemoveServiceEndpointServiceEndpoint(endpoint);
            Assert.Empty(Service.GetServiceEndpoint(null, "endpoint-host", null).Data);
            Service.AddServiceEndpointExplicit("endpoint-host", "Importer", "/tmp/a");
            Service.RemoveServiceEndpointServiceName("Importer", "endpoint-host");
            Assert.Empty(Service.GetServiceEndpoint(null, "endpoint-host", null).Data);
        }

        [Fact]
        public void CallsOnAnUnknownOrUsedRoleOrWorkerAreRefused()
        {
            Assert.False(Service.RemoveRole(Service.GetRole(null, "Scanner").Data.Single()).Data);
            Assert.Null(Service.SetRole(new Capture.Core.Data.Api.Configuration.Role { Id = Guid.NewGuid(), Name = "Nobody" }).Data);
            Assert.Null(Service.AddWorkerById(new Capture.Core.Data.Api.Configuration.Role(), 1, 1, 1, null, "export-host", "Nobody").Data);
            Assert.False(Service.SyncWorkerById(-1, false).Data);
            Assert.Empty(Service.GetServiceEndpoint(-1, null, null).Data);
        }
    }
}

using System;
using System.Linq;
using Capture.Core.Data.Configuration;
using CoreServiceTypes.Common;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class LogTests
    {
        private readonly StartedBackEnd _backEnd;

        public LogTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        [Fact]
        public void ALogEntryIsReadBackWithinItsRangeOnly()
        {
            var at = new DateTime(2031, 5, 6, 7, 8, 9, 123);
            var message = Guid.NewGuid().ToString();
            Assert.Equal(OperationResultState.Success, Service.InsertLogEntry(at, "Warning", message, "machine", "CoreService", "Service", 42, "cluster").State);

            var entry = Service.GetLogs(at.AddMinutes(-1), at.AddMinutes(1)).Data.Single(e => e.Message == message);
            Assert.Equal(at, entry.EntryDate);
            Assert.Equal("Warning machine CoreService Service 42 cluster",
                entry.Level + " " + entry.MachineName + " " + entry.ServiceName + " " + entry.ServiceType + " " + entry.Code + " " + entry.Cluster);
            Assert.DoesNotContain(Service.GetLogs(at.AddMilliseconds(1), at.AddMinutes(1)).Data, e => e.Message == message);
        }

        [Fact]
        public void TheServiceAnswersPingAndItsVersionAndSeesConfigurationMadeElsewhereOnlyOnceSynced()
        {
            Assert.True(Service.Ping());
            Assert.Equal(typeof(CoreService).Assembly.GetName().Version.ToString(), Service.GetVersion());

            var name = "Synced " + Guid.NewGuid();
            Assert.False(RoleLogic.Add(_backEnd.Database.NewCluster(), 1, 10, name, 1).HasErrors());
            Assert.Empty(Service.GetRole(null, name).Data);
            Assert.Equal(OperationResultState.Success, Service.SyncConfig().State);
            Assert.Single(Service.GetRole(null, name).Data);
        }
    }
}

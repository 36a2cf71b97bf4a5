using System.IO;
using System.Linq;
using System.ServiceModel;
using Capture.Core.Data.Tests;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class DatabaseTests
    {
        private readonly StartedBackEnd _backEnd;

        public DatabaseTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        private static string Package(string name) => Path.Combine(CoreDatabase.Packages, name + ".dacpac");

        [Fact]
        public void ASecondCacheDatabaseIsMadeFromItsPackageAddedChangedUpdatedAndRemoved()
        {
            var name = _backEnd.Database.Name + "_cache2";
            var made = Service.NewCacheDatabaseAtomicValues(name, "localhost", null, "3306", "capture", "capture", Package("CacheDatabase"), null).Data;
            var added = Service.AddCacheDatabase(made, null, null, null, null, null, null, null).Data;
            added.Active = false;
            Assert.False(Service.SetCacheDatabase(added).Data.Active);
            Assert.False(Service.GetCacheDatabase(name, null, null, null).Data.Single().Active);
            Assert.Equal(name, Service.UpdateCacheDatabase(name, "localhost", null, "3306", "capture", "capture", null).Data.Name);

            Assert.Equal(added.Id, Service.RemoveCacheDatabase(added).Data.Id);
            Assert.Empty(Service.GetCacheDatabase(null, null, null, added.Id).Data);
            Assert.Null(Service.RemoveCacheDatabase(added).Data);
        }

        [Fact]
        public void ACachePathIsAddedRenamedGivesTempFoldersInsideItsOwnAndIsRemoved()
        {
            var folder = Path.Combine(_backEnd.Database.Folder, "cache2");
            Assert.Null(Service.AddCachePathExplicitCredentials("Missing", folder, "", false, 1, null, null, null).Data);
            var path = Service.AddCachePathCredentialObject("Second", folder, "yyyy", true, 2, null).Data;
            Assert.Equal(Path.Combine(folder, "Temp"), Service.GetCachePath("Second", null, null, null).Data.Single().TempDirectory);
            Assert.True(Service.SetCachePath(path, 5, "Renamed").Data);
            var renamed = Service.GetCachePath(null, null, null, path.Id).Data.Single();
            Assert.Equal("Renamed 5", renamed.CacheName + " " + renamed.Weight);

            var temp = Service.GetCachePathTemp(path).Data;
            Assert.Equal(Path.Combine(folder, "Temp"), Path.GetDirectoryName(temp));
            Assert.True(Directory.Exists(temp));
            Service.RemoveCachePathTemp(path, temp, null);
            Assert.False(Directory.Exists(temp));
            var outside = Directory.CreateDirectory(Path.Combine(folder, "outside")).FullName;
            Assert.Throws<FaultException>(() => _backEnd.Channel<ICoreService>("CoreService").RemoveCachePathTemp(path, outside, null));
            Assert.True(Directory.Exists(outside));

            Assert.True(Service.RemoveCachePath(path).Data);
            Assert.Empty(Service.GetCachePath(null, null, null, path.Id).Data);
            Assert.False(Service.SetCachePath(path, 1, "Gone").Data);
        }

        [Fact]
        public void MonitorAndReportingDatabasesAreMadeAddedChangedUpdatedListedAndRemoved()
        {
            var name = _backEnd.Database.Name;
            var monitor = Service.NewMonitorDatabaseAtomicValues(name + "_monitor", "localhost", null, "3306", "capture", "capture", Package("MonitoringDatabase"), null).Data;
            monitor = Service.AddMonitorDatabase(monitor, null, null, null, null, null, null, null).Data;
            var reporting = Service.NewReportingDatabaseAtomicValues(name + "_reporting", "localhost", null, "3306", "capture", "capture", Package("ReportingDatabase"), null).Data;
            reporting = Service.AddReportingDatabase(reporting, null, null, null, null, null, null, null).Data;
            var listed = Service.GetDatabaseInformation().Data;
            Assert.NotNull(listed.Single(d => d.Name == name + "_monitor").Version);
            Assert.NotNull(listed.Single(d => d.Name == name + "_reporting").Version);

            monitor.Active = false;
            Assert.False(Service.SetMonitorDatabase(monitor, null).Data.Active);
            Assert.False(Service.GetMonitorDatabase(name + "_monitor", null, null, null).Data.Single().Active);
            reporting.Server = "127.0.0.1";
            Service.SetReportingDatabase(reporting, null);
            Assert.Equal("127.0.0.1", Service.GetReportingDatabase(null, null, null, reporting.Id).Data.Single().Server);
            Assert.Equal(name + "_monitor", Service.UpdateMonitorDatabase(name + "_monitor", "localhost", null, "3306", "capture", "capture", null).Data.Name);
            Assert.True(Service.UpdateReportingDatabase(name + "_reporting", "localhost", null, "3306", "capture", "capture", null).Data);

            Assert.Equal(monitor.Id, Service.RemoveMonitorDatabase(monitor).Data.Id);
            Assert.True(Service.RemoveReportingDatabase(reporting).Data);
            Assert.Empty(Service.GetMonitorDatabase(null, null, null, monitor.Id).Data);
            Assert.Empty(Service.GetReportingDatabase(null, null, null, reporting.Id).Data);
            Assert.Null(Service.RemoveMonitorDatabase(monitor).Data);
        }
    }
}

using System.IO;
using System.Linq;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.WorkingFormat;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.WorkItems;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void DatabasesAreCreatedFromTheirPackagesRegisteredChangedAndRemovedAndANewClusterLoadsThem()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                string Package(string name) => Path.Combine(CoreDatabase.Packages, name + ".dacpac");
                var monitor = MonitorDatabaseLogic.New(cluster, null, workflow.Name + "_monitor", "localhost", null, "3306", "capture", "capture", Package("MonitoringDatabase"), null).Payload;
                Assert.False(MonitorDatabaseLogic.Add(cluster, monitor, null, null, null, null, null, null, null).HasErrors());
                var reporting = ReportingDatabaseLogic.New(cluster, null, workflow.Name + "_reporting", "localhost", null, "3306", "capture", "capture", Package("ReportingDatabase")).Payload;
                reporting = ReportingDatabaseLogic.Add(cluster, reporting).Payload;
                var cache = CacheDatabaseLogic.New(cluster, null, workflow.Name + "_cache2", "localhost", null, "3306", "capture", "capture", Package("CacheDatabase"), null).Payload;
                cache = CacheDatabaseLogic.Add(cluster, cache, null, null, null, null, null, null, null).Payload;
                CacheDatabaseLogic.Set(cluster, cache, null, false, null, null, null, null, null, null, null);

                var loaded = workflow.NewCluster();
                Assert.Equal(new[] { true, false }, loaded.CacheDatabases.OrderBy(c => c.ID).Select(c => c.Active));
                Assert.Equal(workflow.Name + "_monitor", loaded.MonitorDatabases.Single().Name);
                Assert.Equal(workflow.Name + "_reporting", loaded.ReportingDatabases.Single().Name);

                BatchLogic.Save(cluster, BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload);
                Assert.True(CacheDatabaseLogic.Remove(cluster, null, loaded.CacheDatabases.First().ID).HasErrors());
                Assert.False(CacheDatabaseLogic.Remove(cluster, cache, null).HasErrors());
                Assert.False(ReportingDatabaseLogic.Remove(cluster, reporting).HasErrors());
                Assert.Single(workflow.NewCluster().CacheDatabases);
            }
        }

        [Fact]
        public void ACommonScriptIsAddedChangedAndRemoved()
        {
            using (var workflow = new CoreDatabase())
            {
                var cluster = workflow.NewCluster();
                var script = CommonScriptLogic.Add(cluster, null, "Write-Output 1", null, (short?)0, true, "Common").Payload;
                CommonScriptLogic.Set(cluster, script, null, "Write-Output 2", null, null, null);
                Assert.Equal("Write-Output 2", CommonScriptLogic.Get(cluster, null, null, null, null, "Common").Payload.Single().ScriptBlock);
                Assert.Empty(CommonScriptLogic.Get(cluster, null, null, null, false, "Common").Payload);
                Assert.False(CommonScriptLogic.Remove(cluster, script, null).HasErrors());
                Assert.Empty(workflow.NewCluster().CommonScripts);
            }
        }

        [Fact]
        public void ABatchsWorkingFormatIsSetReadAndUpdated()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload;
                BatchLogic.Save(cluster, batch);
                var format = WorkingFormatLogic.New(cluster, 1, 300, true).Payload;
                Assert.False(WorkingFormatLogic.Set(cluster, batch, format, new ApiParameter<string>()).HasErrors());
                WorkingFormatLogic.Update(cluster, batch, dpi: 200);
                BatchLogic.Save(cluster, batch);

                var read = WorkingFormatLogic.Get(cluster, BatchLogic.Get(cluster, batch.Id).Payload.Single()).Payload;
                Assert.Equal(200, read.TiffOptions.DPI);
                Assert.Equal(1, read.TiffOptions.Bitdepth);
                Assert.True(read.ErrorUnsupportedFileType);

                // Changing the resolution alone keeps the compression.
                WorkingFormatLogic.Update(cluster, batch, bitonalCompression: BitonalCompression.Ccitt4);
                WorkingFormatLogic.Update(cluster, batch, dpi: 150);
                BatchLogic.Save(cluster, batch);
                Assert.Equal(BitonalCompression.Ccitt4, WorkingFormatLogic.Get(cluster, BatchLogic.Get(cluster, batch.Id).Payload.Single()).Payload.TiffOptions.BitonalCompression);
            }
        }
    }
}

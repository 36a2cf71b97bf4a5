using System.Linq;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Configuration.Databases;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class DatabaseInformationTests
    {
        [Fact]
        public void TheClustersDatabasesAreListedWithTheVersionOfThoseThatAnswer()
        {
            using (var workflow = new Workflow())
            {
                ReportingDatabaseLogic.Add(workflow.Cluster, null, workflow.Name + "_missing", "localhost", "", "3306", "capture", "capture");

                var databases = DatabaseInformationLogic.Get(workflow.Cluster).Payload;
                Assert.Equal(new[] { "Configuration " + workflow.Name + " True", "Cache " + workflow.Name + "_cache True", "Reporting " + workflow.Name + "_missing False" },
                    databases.Select(d => d.Type + " " + d.Name + " " + (d.Version != null)));
            }
        }
    }
}

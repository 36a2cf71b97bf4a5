using System;
using System.Collections.Generic;
using System.Linq;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class ActivityDefinitionTests
    {
        [Fact]
        public void AStepDefinitionKeepsItsParametersInBothFormsAndAManualOneItsQueueColumns()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var parameters = new List<ParameterBase> { new IntegerParameterValue { Name = "Dpi", DefaultValue = 300 } };
                var export = ActivityDefinitionLogic.Add(cluster, null, 1, "Export", ActivityScope.Action, ActivityType.Action, null, true,
                    workflow.RoleId, "script", "", "", null, parametersList: parameters).Payload;
                var check = ActivityDefinitionLogic.Add(cluster, null, 1, "Check", ActivityScope.Action, ActivityType.Manual, null, true,
                    workflow.RoleId, "", "", "", export.ParameterDefinition, null).Payload;

                var read = ActivityDefinitionLogic.Get(workflow.NewCluster(), check.Id, null, null).Payload.Single();
                Assert.Equal(300, ((IntegerParameterValue)read.ParameterList.Single()).DefaultValue);
                read.ManualQueueColumns.Add(new Api.Configuration.ManualQueueColumn { InternalName = "Invoice", DisplayName = "Invoice no.", DataType = "string" });
                ActivityDefinitionLogic.Set(cluster, read);

                var manual = ActivityDefinitionLogic.Get(workflow.NewCluster(), activityType: ActivityType.Manual).Payload;
                Assert.Equal(new[] { "Check", "Verify" }, manual.Select(d => d.Name));
                Assert.Equal("Invoice no.", manual[0].ManualQueueColumns.Single().DisplayName);

                var verify = ActivityDefinitionLogic.Get(cluster, null, null, workflow.Verify).Payload.Single();
                Assert.Equal(workflow.ManualDefinitionId, verify.Id);
                Assert.True(ActivityDefinitionLogic.Remove(cluster, verify).HasError());
                Assert.False(ActivityDefinitionLogic.Remove(cluster, read).HasError());
                Assert.Empty(cluster.CoreDB.GetManualQueueColumns());
                Assert.True(ActivityDefinitionLogic.Set(cluster, read).HasError());
                Assert.True(ActivityDefinitionLogic.Add(cluster, null, 1, "Orphan", ActivityScope.Action, ActivityType.Action, null, true,
                    Guid.NewGuid(), "", "", "", null, null).HasError());
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using CoreServiceTypes.Common;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class WorkflowTests
    {
        private readonly StartedBackEnd _backEnd;

        public WorkflowTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        private ActivityProcess NewWorkflow(string name)
        {
            var workflow = Service.AddWorkflow(null, null, name, WorkItemType.Batch).Data;
            var verify = Service.AddActivityByObject(workflow, null, null, null, 0, _backEnd.ManualDefinition.Id, "", "", null, "").Data;
            var classify = Service.AddActivityById(workflow.Id, null, verify.Id, null, 0, _backEnd.StepDefinition.Id, "", "", null, "").Data;
            workflow.FirstActivityID = classify.Id;
            return Service.SetWorkflowByObject(workflow).Data;
        }

        [Fact]
        public void AWorkflowsStepsAreChangedItIsCopiedCheckedOutChangedCheckedInAndRemoved()
        {
            var workflow = NewWorkflow("Intake Flow");
            var classify = Service.GetActivityByObject(workflow, "Classify", null).Data.Single();
            Assert.Equal(workflow.FirstActivityID, classify.Id);
            Assert.Null(Service.GetWorkflowLite(workflow.Id, null, null, null).Data.Single().Activities);

            Assert.Equal(3, Service.SetActivityById(classify.Id, null, null, null, 3, "left", null, null).Data.RetryCount);
            classify = Service.GetActivityById(workflow.Id, null, classify.Id).Data.Single();
            classify.MetaData = "right";
            Assert.Equal(3, Service.SetActivityByObject(classify).Data.RetryCount);

            var copyId = Guid.NewGuid();
            var copy = Service.CopyWorkflowById(workflow.Id, "Intake Copy", copyId).Data;
            Assert.Equal(copyId, copy.Id);
            var copied = Service.GetWorkflow(copy.Id, null, null, null).Data.Single();
            Assert.Equal("right", copied.Activities.Single(a => a.Id == copied.FirstActivityID).MetaData);
            var copyOfCopy = Service.CopyWorkflowByObject(copied, "Intake Copy 2", null).Data;
            Assert.Equal(2, copyOfCopy.Activities.Count);

            var draft = Service.CheckOutWorkflowById(workflow.Id, StartedBackEnd.Token).Data;
            Assert.Equal(2, draft.Version);
            Assert.True(Service.RemoveActivityById(draft.Activities.Single(a => a.Name == "Verify").Id).Data);
            var added = Service.AddActivityById(draft.Id, null, null, null, 1, _backEnd.ManualDefinition.Id, "", "", null, "").Data;
            Service.SetActivityById(draft.FirstActivityID, added.Id, null, null, null, null, null, null);
            Assert.Equal(draft.Id, Service.CheckInWorkflowByObject(draft, StartedBackEnd.Token, null, null).Data.Id);
            var latest = Service.GetWorkflow(null, "Intake Flow", null, null).Data.Single();
            Assert.Equal(2, latest.Version);
            Assert.Equal(added.Id, latest.Activities.Single(a => a.Id == latest.FirstActivityID).PositiveNextActivity);

            Assert.True(Service.RemoveActivityByObject(copied.Activities.Single(a => a.Name == "Verify")).Data);
            Assert.Single(Service.GetActivityByObject(copied, null, null).Data);
            Assert.True(Service.RemoveWorkflowById(copy.Id, true).Data);
            Assert.True(Service.RemoveWorkflowByObject(copyOfCopy, true).Data);
            Assert.Empty(Service.GetWorkflow(null, "Intake Copy*", -1, true).Data);
        }

        [Fact]
        public void AWorkflowCheckedOutByOneTokenIsRefusedToAnotherUntilItsCheckOutIsUndone()
        {
            var workflow = NewWorkflow("Claims Flow");
            var draft = Service.CheckOutWorkflowByObject(workflow, StartedBackEnd.Token).Data;

            Assert.Null(Service.CheckOutWorkflowById(workflow.Id, "user-b").Data);
            Assert.Null(Service.CheckInWorkflowById(draft.Id, "user-b", null, null).Data);
            Assert.Null(Service.UndoCheckOutWorkflowByObject(draft, "user-b").Data);

            Assert.Equal(workflow.Id, Service.UndoCheckOutWorkflowById(draft.Id, StartedBackEnd.Token).Data.Id);
            Assert.Equal(new[] { 1 }, Service.GetWorkflow(null, "Claims Flow", -1, true).Data.Select(w => w.Version));
            Assert.Equal(2, Service.CheckOutWorkflowById(workflow.Id, "user-b").Data.Version);
        }

        [Fact]
        public void AStepDefinitionKeepsItsParametersOverTheWireAndIsRemovedOnlyWhenNoStepUsesIt()
        {
            var roleId = _backEnd.StepDefinition.RoleID;
            var parameters = new List<ParameterBase> { new IntegerParameterValue { Name = "Dpi", DefaultValue = 300 } };
            var stamp = Service.AddStepDefinitionParameter(null, 1, "Stamp", ActivityScope.Action, ActivityType.Action, null, true, roleId, "script", "", "", parameters).Data;
            var sort = Service.AddStepDefinitionSerializedParameter(null, 1, "Sort", ActivityScope.Action, ActivityType.Action, null, true, roleId, "", "", "", stamp.ParameterDefinition).Data;

            var read = Service.GetStepDefinition(sort.Id, null, null).Data.Single();
            Assert.Equal(300, ((IntegerParameterValue)read.ParameterList.Single()).DefaultValue);
            read.Category = "Sorting";
            Service.SetStepDefinition(read);
            Assert.Equal("Sorting", Service.GetStepDefinition(null, "Sort", null).Data.Single().Category);
            Assert.Equal(_backEnd.ManualDefinition.Id, Service.GetStepDefinition(null, null, _backEnd.ManualStep).Data.Single().Id);

            Assert.Equal(OperationResultState.Success, Service.RemoveStepDefinition(stamp).State);
            Assert.Empty(Service.GetStepDefinition(stamp.Id, null, null).Data);
            Assert.Equal(OperationResultState.Error, Service.RemoveStepDefinition(_backEnd.ManualDefinition).State);
            Assert.Single(Service.GetStepDefinition(_backEnd.ManualDefinition.Id, null, null).Data);
        }

        [Fact]
        public void CallsOnAnUnknownWorkflowOrStepFindNothing()
        {
            var unknown = Guid.NewGuid();
            Assert.Empty(Service.GetWorkflow(unknown, null, null, null).Data);
            Assert.Null(Service.SetWorkflowById(unknown, null, null).Data);
            Assert.Null(Service.CopyWorkflowById(unknown, "Nothing", null).Data);
            Assert.Null(Service.AddActivityById(unknown, null, null, null, 0, _backEnd.StepDefinition.Id, "", "", null, "").Data);
            Assert.Null(Service.SetActivityById(unknown, null, null, null, 1, null, null, null).Data);
            Assert.False(Service.RemoveActivityById(unknown).Data);
            Assert.False(Service.RemoveWorkflowById(unknown, true).Data);
        }
    }
}

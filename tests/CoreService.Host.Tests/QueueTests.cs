using System;
using System.Linq;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.WorkItems;
using CoreServiceTypes.Common;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class QueueTests
    {
        private readonly StartedBackEnd _backEnd;

        public QueueTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        [Fact]
        public void ABatchCommittedToItsManualStepIsInTheManualQueueOfThatStepAndDefinition()
        {
            var batch = _backEnd.NewBatch("Queued");
            Assert.Equal(OperationResultState.Success, Service.SetBatch(batch, stepId: _backEnd.ManualStep.Id, userToken: StartedBackEnd.Token).State);
            Assert.Equal(OperationResultState.Success, Service.CommitBatch(batch.Id, StartedBackEnd.Token).State);

            var item = Service.SearchManualQueue(batch.Id, _backEnd.ManualDefinition.Id, null, null, null, null, _backEnd.ManualStep.Id).Data.Single();
            Assert.Empty(Service.SearchManualQueue(batch.Id, null, null, null, null, null, _backEnd.Step.Id).Data);
            var delta = Service.GetManualQueueDelta(item.ID - 1).Data;
            Assert.Equal(batch.Id, delta.NewItems.First().ItemID);
            Assert.Contains(item.ID, delta.ItemIDs);

            Assert.Equal("Verify", Service.GetManualQueueDefinitions().Data.Single(d => d.Id == item.ActivityDefinitionId).Name);
            Assert.DoesNotContain(Service.GetManualQueueDefinitions().Data, d => d.Id == _backEnd.StepDefinition.Id);
            Assert.Contains(Service.GetActivityDefinitions().Data, d => d.Id == _backEnd.StepDefinition.Id);
            Assert.Equal(_backEnd.ManualDefinition.Id, Service.GetActivities(new[] { item.ActivityId }).Data.Single().DefinitionID);
        }

        [Fact]
        public void AWorkQueueEntryIsFoundCountedSetAndDeleted()
        {
            var batch = _backEnd.NewBatch("Suspended");
            Func<bool?, int> count = suspended => Service.SearchWorkQueueCount(null, null, null, null, null, null, null, null, null, null, batch.Id,
                null, suspended, null, null, null, null, null, null, null).Data;
            Assert.Equal(1, count(false));

            Assert.True(Service.SetWorkQueue(null, null, null, null, null, null, null, null, null, null, null, true, null, null, null, null, null, null, null,
                null, null, null, batch.Id, null, null, null, null, null, null, null, null).Data);
            Assert.Equal(0, count(false));
            Assert.True(_backEnd.QueueEntry(batch.Id).Suspended);

            Assert.Equal(OperationResultState.Success, Service.DeleteWorkQueue(batch.Id).State);
            Assert.Equal(0, count(null));
            Assert.False(Service.SetWorkQueue(null, null, null, null, null, null, null, null, null, null, null, true, null, null, null, null, null, null, null,
                null, null, null, batch.Id, null, null, null, null, null, null, null, null).Data);
        }

        [Fact]
        public void AWorkItemIsReadByItsIdAndItsStatusSet()
        {
            var batch = _backEnd.NewBatch("Worked");
            var item = Service.GetWorkItems(WorkItemType.Batch, batch.Id, StartedBackEnd.Token, null, null).Data.Single();
            Assert.Equal(batch.Id, item.GUID);
            Assert.Empty(Service.GetWorkItems(WorkItemType.Batch, Guid.NewGuid(), StartedBackEnd.Token, null, null).Data);

            Assert.True(Service.SetWorkItem((WorkItem)item, ItemStatus.Paused).Data);
            Assert.Equal(ItemStatus.Paused, _backEnd.QueueEntry(batch.Id).Status);
        }
    }
}

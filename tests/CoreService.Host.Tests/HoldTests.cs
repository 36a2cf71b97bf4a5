using System;
using System.Linq;
using System.ServiceModel;
using Capture.Core.Data.Contracts.WorkItems;
using CoreServiceTypes.Common;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class HoldTests
    {
        private readonly StartedBackEnd _backEnd;

        public HoldTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        [Fact]
        public void AHoldIsAddedChangedPutOnABatchReleasedAndRemoved()
        {
            var key = Guid.NewGuid();
            var hold = Service.AddHold(null, "Hold " + key, "Waiting", null, null, TimeSpan.FromMinutes(10)).Data;
            var other = Service.AddHold(Guid.NewGuid(), "Other " + key, null, null, null, null).Data;
            Assert.True(Service.SetHoldById(hold.Id, "Waiting longer", null, null, null).Data);
            Assert.True(Service.SetHoldByObject(other, "Other waiting", null, null, TimeSpan.FromMinutes(20)).Data);
            var read = Service.GetHold(null, "Hold " + key, null).Data.Single();
            Assert.Equal(hold.Id, read.Id);
            Assert.Equal("Waiting longer", read.DisplayName);
            Assert.Equal(TimeSpan.FromMinutes(10), read.HoldVerifyInterval);
            Assert.Equal(TimeSpan.FromMinutes(20), Service.GetHold(other.Id, null, null).Data.Single().HoldVerifyInterval);

            var batch = _backEnd.NewBatch("Held");
            Assert.Equal(OperationResultState.Success, Service.SetBatch(batch, userToken: StartedBackEnd.Token, holdId: hold.Id, holdStatus: HoldStatus.CallbackHold).State);
            Assert.Equal(HoldStatus.CallbackHold, _backEnd.QueueEntry(batch.Id).HoldStatus);
            Assert.Equal(HoldStatus.None, Service.ReleaseHoldById(batch.Id, false, null).Data.HoldStatus);
            Assert.Equal(HoldStatus.None, _backEnd.QueueEntry(batch.Id).HoldStatus);
            Assert.Equal(ItemStatus.Error, Service.ReleaseHoldByObject(Service.GetBatch(batch.Id, StartedBackEnd.Token).Data, true, "no answer").Data.Status);
            Assert.Equal(ItemStatus.Error, _backEnd.QueueEntry(batch.Id).Status);

            Assert.True(Service.RemoveHoldById(hold.Id).Data);
            Assert.True(Service.RemoveHoldByObject(other).Data);
            Assert.Empty(Service.GetHold(hold.Id, null, null).Data);
            Assert.Empty(Service.GetHold(other.Id, null, null).Data);
        }

        [Fact]
        public void AnUnknownHoldOrBatchIsRefused()
        {
            Assert.ThrowsAny<FaultException>(() => Service.SetHoldById(Guid.NewGuid(), "Unknown", null, null, null));
            Assert.ThrowsAny<FaultException>(() => Service.ReleaseHoldById(Guid.NewGuid(), false, null));
        }
    }
}

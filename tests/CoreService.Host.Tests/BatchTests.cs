using System;
using System.IO;
using System.Linq;
using Capture.Core.Data.Contracts.WorkItems;
using CoreServiceTypes.Common;
using EVVIVO.Portability.Batch;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class BatchTests
    {
        private readonly StartedBackEnd _backEnd;

        public BatchTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        [Fact]
        public void AnUploadedBatchIsReadWithItsPagesBytesAndDownloadedAsAPortableBatch()
        {
            var batch = _backEnd.NewBatch("Uploaded", new byte[] { 1, 2, 3 });
            var page = batch.Documents.Single().Pages.Single();
            Assert.Equal(new byte[] { 1, 2, 3 }, Service.GetPageBytes(batch.Id, page.Id, PageFileType.Source, StartedBackEnd.Token).Data);

            var download = Path.Combine(_backEnd.Database.Folder, Guid.NewGuid() + ".klpb");
            File.WriteAllBytes(download, Service.DownloadBatch(batch.Id, null, StartedBackEnd.Token).Data);
            using (var portable = new PortableBatch(download))
            {
                Assert.Equal("Uploaded", portable.Name);
                Assert.Single(portable.Documents.Single().Pages);
            }
            Assert.NotEqual(OperationResultState.Success, Service.GetPageBytes(batch.Id, Guid.NewGuid(), PageFileType.Source, StartedBackEnd.Token).State);
            Assert.NotEqual(OperationResultState.Success, Service.DownloadBatch(Guid.NewGuid(), null, StartedBackEnd.Token).State);
        }

        [Fact]
        public void ABatchLockedByOneUserIsRefusedToAnotherUntilItIsUnlocked()
        {
            var batch = _backEnd.NewBatch("Locked");
            Assert.Equal(OperationResultState.Success, Service.KeepBatchAlive(batch.Id, StartedBackEnd.Token).State);

            Assert.NotEqual(OperationResultState.Success, Service.LockBatch(batch.Id, false, "user-b").State);
            Assert.NotEqual(OperationResultState.Success, Service.SaveBatch(batch, "user-b").State);
            Assert.NotEqual(OperationResultState.Success, Service.UnlockBatch(batch.Id, false, true, "user-b").State);

            Assert.Equal(OperationResultState.Success, Service.UnlockBatch(batch.Id, false, true, StartedBackEnd.Token).State);
            Assert.Equal(OperationResultState.Success, Service.LockBatch(batch.Id, false, "user-b").State);
            Assert.Equal("user-b", Service.GetBatch(batch.Id, "user-b").Data.LockedUserToken);
        }

        [Fact]
        public void ABatchIsSetToItsManualStepCommittedPickedUpThereAndDeleted()
        {
            var batch = _backEnd.NewBatch("Committed");
            var due = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            Assert.Equal(OperationResultState.Success, Service.SetBatch(batch, stepId: _backEnd.ManualStep.Id, dueDate: due, userToken: StartedBackEnd.Token).State);
            Assert.Equal(due, _backEnd.QueueEntry(batch.Id).DueDate.ToUniversalTime());

            Assert.Equal(OperationResultState.Success, Service.CommitBatch(batch.Id, StartedBackEnd.Token).State);
            var picked = Service.TryGetManualBatch(batch.Id, "user-b").Data;
            Assert.Equal("Verify", picked.Activity.Name);
            Assert.Equal("user-b", picked.LockedUserToken);

            Assert.Equal(OperationResultState.Success, Service.DeleteBatch(batch.Id, "user-b").State);
            Assert.NotEqual(OperationResultState.Success, Service.GetBatch(batch.Id, "user-b").State);
            Assert.NotEqual(OperationResultState.Success, Service.DeleteBatch(Guid.NewGuid(), "user-b").State);
        }
    }
}

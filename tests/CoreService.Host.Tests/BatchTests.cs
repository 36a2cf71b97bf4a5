using System.Linq;
using Capture.Core.Data.Contracts.WorkItems;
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

        [Fact]
        public void AnUploadedBatchIsReadWithItsPagesBytes()
        {
            var batch = _backEnd.NewBatch("Uploaded", new byte[] { 1, 2, 3 });
            var page = batch.Documents.Single().Pages.Single();
            Assert.Equal(new byte[] { 1, 2, 3 }, _backEnd.Service.GetPageBytes(batch.Id, page.Id, PageFileType.Source, StartedBackEnd.Token).Data);
        }
    }
}

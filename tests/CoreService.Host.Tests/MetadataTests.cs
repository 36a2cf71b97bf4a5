using System;
using System.Collections.Generic;
using System.Linq;
using CoreServiceTypes;
using CoreServiceTypes.Common;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class MetadataTests
    {
        private readonly StartedBackEnd _backEnd;

        public MetadataTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void MetadataIsSetAndRemovedOnTheBatchItsDocumentAndPageAndSaved()
        {
            var batch = _backEnd.NewBatch("Indexed");
            var document = batch.Documents.Single();
            var page = document.Pages.Single();
            var token = StartedBackEnd.Token;
            var values = new Dictionary<string, string> { { "Account", "17" }, { "Name", "Smith" } };
            var name = new List<string> { "Name" };

            var results = _backEnd.Service.ProcessCommands(new List<ICommandRequest>
            {
                new SetBatchMetadataCommandRequest(batch.Id, "Index", values, token),
                new SetDocumentMetadataCommandRequest(batch.Id, document.Id, "Index", values, token),
                new SetPageMetadataCommandRequest(batch.Id, page.Id, "Index", values, token),
                new RemoveBatchMetadataCommandRequest(batch.Id, "Index", name, token),
                new RemoveDocumentMetadataCommandRequest(batch.Id, document.Id, "Index", name, token),
                new RemovePageMetadataCommandRequest(batch.Id, page.Id, "Index", name, token),
                new SaveBatchCommandRequest(batch.Id, token)
            }, true);

            Assert.Equal(7, results.Count);
            Assert.Equal(OperationResultState.Success, ((SaveBatchCommandResult)results.Last()).OperationResult.State);
            var saved = _backEnd.Service.GetBatch(batch.Id, token).Data;
            var expected = new Dictionary<string, string> { { "Account", "17" } };
            Assert.Equal(expected, saved.Metadata["Index"]);
            Assert.Equal(expected, saved.Documents.Single().Metadata["Index"]);
            Assert.Equal(expected, saved.Documents.Single().Pages.Single().Metadata["Index"]);
        }

        [Fact]
        public void MetadataIsRefusedForAnUnknownDocumentAndToAUserWithoutTheLock()
        {
            var batch = _backEnd.NewBatch("Unindexed");
            var values = new Dictionary<string, string> { { "Account", "17" } };

            Assert.NotEqual(OperationResultState.Success, _backEnd.Service.SetDocumentMetadata(batch, Guid.NewGuid(), "Index", values, StartedBackEnd.Token).State);
            Assert.NotEqual(OperationResultState.Success, _backEnd.Service.SetBatchMetadata(batch, "Index", values, "user-b").State);
        }
    }
}

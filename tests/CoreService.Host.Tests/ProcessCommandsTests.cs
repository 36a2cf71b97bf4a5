using System;
using System.Collections.Generic;
using System.Linq;
using CoreServiceTypes;
using CoreServiceTypes.Common;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class ProcessCommandsTests
    {
        private readonly StartedBackEnd _backEnd;

        public ProcessCommandsTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void DocumentsAndPagesAreAddedCopiedMovedAndRemovedOnOneBatchAndSaved()
        {
            var batch = _backEnd.NewBatch("Edited", new byte[] { 1 });
            var first = batch.Documents.Single();
            var second = Guid.NewGuid();
            var copy = Guid.NewGuid();
            var added = Guid.NewGuid();
            var token = StartedBackEnd.Token;

            var results = _backEnd.Service.ProcessCommands(new List<ICommandRequest>
            {
                new AddDocumentCommandRequest(batch.Id, second, -1, token),
                new AddPageCommandRequest(batch.Id, second, added, "tif", -1, new byte[] { 7, 8 }, token),
                new CopyDocumentCommandRequest(batch.Id, first.Id, copy, 0, null, token),
                new MovePageCommandRequest(batch.Id, second, added, 0, token),
                new RemovePageCommandRequest(batch.Id, first.Id, first.Pages.Single().Id, token),
                new SaveBatchCommandRequest(batch.Id, token)
            }, true);

            Assert.Equal(6, results.Count);
            Assert.Equal(OperationResultState.Success, ((SaveBatchCommandResult)results.Last()).OperationResult.State);
            var saved = _backEnd.Service.GetBatch(batch.Id, token).Data;
            Assert.Equal(new[] { copy, first.Id, second }, saved.Documents.Select(d => d.Id));
            Assert.Empty(saved.Documents[1].Pages);
            Assert.Equal(added, saved.Documents[2].Pages.Single().Id);
            Assert.Single(saved.Documents[0].Pages);
        }

        [Fact]
        public void AFailedCommandStopsTheRestOnlyWhenAsked()
        {
            var batch = _backEnd.NewBatch("Stopped");
            var token = StartedBackEnd.Token;
            Func<ICommandRequest[]> commands = () => new ICommandRequest[]
            {
                new RemovePageCommandRequest(batch.Id, batch.Documents.Single().Id, Guid.NewGuid(), token),
                new AddDocumentCommandRequest(batch.Id, Guid.NewGuid(), -1, token),
                new SaveBatchCommandRequest(batch.Id, token)
            };

            var stopped = _backEnd.Service.ProcessCommands(commands().ToList(), true);
            Assert.NotEqual(OperationResultState.Success, ((RemovePageCommandResult)stopped.Single()).OperationResult.State);

            var all = _backEnd.Service.ProcessCommands(commands().ToList(), false);
            Assert.Equal(3, all.Count);
            Assert.Equal(2, _backEnd.Service.GetBatch(batch.Id, token).Data.Documents.Count);
        }
    }
}

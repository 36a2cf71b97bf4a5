/*
 * Creates a new batch for a client instance and then discards batches that hold no documents.
 * HandleCommandAsync collects the empty batches before AddBatch runs, so the new batch is not in
 * that list. It then sends the new batch back as the current working batch and purges the
 * collected batches by name on a background task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    using Batch = WebCapture.Contracts.Structure.Batch;

    public class AddBatchTypedCommandHandler : TypedCommandHandlerBase<AddBatchCommand>
    {
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.AddBatchCommand;
        public AddBatchTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor)
        {
            _host = host;
            _batchProcessor = batchProcessor;
        }

        public override string GetExecutionQueueName(AddBatchCommand command)
        {
            return "BATCHSTRUCTURE";
        }

        public override Task<bool> HandleCommandAsync(AddBatchCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            // The task is completed with true before any work, so the caller sees success at once;
            // exceptions thrown below leave this method directly rather than through the task.
            tcs.SetResult(true);
            var emptyBatches = getEmptyBatches();


            // A profile whose Id is the default Guid is passed as null instead of the profile
            // object.
            var newBatch = _batchProcessor.AddBatch(command.Profile.Id != default(System.Guid) ? command.Profile : null);
            _host.SendEvent(new CurrentWorkingBatchEvent() { Batch = newBatch }, command.InstanceId);
            if (emptyBatches.Count > 0)
            {
                Task.Run(() =>
                {
                    purgeEmptyBatches(emptyBatches);
                });
            }

            return tcs.Task;
        }

        private List<Batch> getEmptyBatches()
        {
            var batches = _batchProcessor.GetAllBatches();
            return batches.Where(b => b.Documents == null || b.Documents.Count == 0).ToList();
        }

        private void purgeEmptyBatches(List<Batch> emptyBatches)
        {
            foreach (var batch in emptyBatches)
            {
                _batchProcessor.PurgeBatch(batch.BatchName);
            }
        }
    }
}

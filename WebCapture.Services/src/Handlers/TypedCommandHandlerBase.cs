/*
 * Bridges string commands to typed handlers. Each string entry point deserializes the JSON with
 * Newtonsoft.Json into TCommand and hands it to the abstract typed member that a subclass
 * implements. The queue lookup and the handling each parse the string separately.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;

namespace WebCapture.Services.Handlers
{
    public abstract class TypedCommandHandlerBase<TCommand> : ITypedCommandHandler<TCommand>, ICommandHandler where TCommand : ICommand
    {
        public async Task<bool> HandleStringCommandAsync(string command)
        {
            var tc = JsonConvert.DeserializeObject<TCommand>(command);

            return await HandleCommandAsync(tc);
        }

        public string GetExecutionQueueNameFromString(string command)
        {
            var tc = JsonConvert.DeserializeObject<TCommand>(command);

            return GetExecutionQueueName(tc);
        }

        public abstract Task<bool> HandleCommandAsync(TCommand command);

        public abstract string GetExecutionQueueName(TCommand command);
        public abstract WebCaptureCommand CommandHandled { get; }
    }
}

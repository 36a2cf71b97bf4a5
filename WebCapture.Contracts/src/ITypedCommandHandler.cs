/*
 * Typed ICommandHandler: it adds the same handling and queue-name steps, but takes a TCommand
 * object instead of a string.
 */
using System.Threading.Tasks;
using WebCapture.Contracts.Commands;

namespace WebCapture.Contracts
{
    public interface ITypedCommandHandler<TCommand> : ICommandHandler where TCommand : ICommand
    {
        Task<bool> HandleCommandAsync(TCommand command);
        string GetExecutionQueueName(TCommand command);
    }
}

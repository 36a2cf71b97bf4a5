/*
 * Handler for one WebCaptureCommand given as a raw message string; it handles the message
 * asynchronously and names the execution queue for it.
 */
using System.Threading.Tasks;
using WebCapture.Contracts.Commands;

namespace WebCapture.Contracts
{
    public interface ICommandHandler
    {
        WebCaptureCommand CommandHandled { get; }
        Task<bool> HandleStringCommandAsync(string command);
        string GetExecutionQueueNameFromString(string message);
    }
}

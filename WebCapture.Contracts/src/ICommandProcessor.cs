/*
 * Receives a command tag together with its raw message string.
 */
using WebCapture.Contracts.Commands;

namespace WebCapture.Contracts
{
    public interface ICommandProcessor
    {
        void ProcessCommand(WebCaptureCommand webCaptureCommand, string message);
    }
}

/*
 * Replies to a version request by sending the configured application version to the requesting
 * instance in a RequestApplicationVersionEvent, using its own "APPLICATIONINFORMATION" queue name.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class RequestApplicationVersionTypedCommandHandler : TypedCommandHandlerBase<RequestApplicationVersionCommand>
    {
        private readonly IWebCaptureConfiguration _webCaptureConfiguration;
        private readonly IHostCommunication _host;

        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.RequestApplicationVersionCommand;
        public RequestApplicationVersionTypedCommandHandler(IWebCaptureConfiguration webCaptureConfiguration, IHostCommunication host)
        {
            _webCaptureConfiguration = webCaptureConfiguration; 
            _host = host;
        }

        public override string GetExecutionQueueName(RequestApplicationVersionCommand command)
        {
            return "APPLICATIONINFORMATION";
        }

        public override Task<bool> HandleCommandAsync(RequestApplicationVersionCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            // The task is completed with true before the event is sent; an exception from
            // SendEvent or from reading the configuration leaves this call directly.
            tcs.SetResult(true);

            _host.SendEvent(new RequestApplicationVersionEvent { Version = _webCaptureConfiguration.Version }, command.InstanceId);

            return tcs.Task;
        }
    }
}

/*
 * Asks the screenshot service for its windows list and sends it to the host in a GetWindowsEvent
 * tagged with the command's InstanceId.
 */
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Services;
using WebCapture.Contracts;
using System.Threading.Tasks;

namespace WebCapture.Services.Handlers
{
	public class GetWindowsTypedCommandHandler : TypedCommandHandlerBase<GetWindowsCommand>
	{
		private readonly IHostCommunication host;
		private readonly IScreenShotService screenShot;

		public GetWindowsTypedCommandHandler(IHostCommunication host, IScreenShotService screenShot)
		{
			this.host = host;
			this.screenShot = screenShot;
		}

        public override WebCaptureCommand CommandHandled => WebCaptureCommand.GetWindowsCommand;

        public override string GetExecutionQueueName(GetWindowsCommand command)
		{
			return "SCREENSHOT";
		}

		public override Task<bool> HandleCommandAsync(GetWindowsCommand command)
		{
			TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

			// The task is completed before the event is sent, yet the caller only receives it
			// after SendEvent returns; an exception from GetWindows or SendEvent still propagates
			// out of this call.
			tcs.SetResult(true);

			host.SendEvent(new GetWindowsEvent()
			{
				Windows = screenShot.GetWindows()
			}, command.InstanceId);

			return tcs.Task;
		}
	}
}

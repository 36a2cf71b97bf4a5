/*
 * Stores separation settings as JSON in the settings cache under a fixed key and, only when the
 * cache accepts them, returns the same settings to the requesting instance as a
 * GetSeparationSettingsEvent, so the caller sees what was kept.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
using Newtonsoft.Json;

namespace WebCapture.Services.Handlers
{
    public class SetSeparationSettingsTypedCommandHandler : TypedCommandHandlerBase<SetSeparationSettingsCommand>
    {
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        /// <summary>
        /// Fixed cache key, so each call stores its settings under the same entry.
        /// </summary>
        private readonly string separationSettingsKey = "SeparationSettings";
        public SetSeparationSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override WebCaptureCommand CommandHandled => WebCaptureCommand.SetSeparationSettingsCommand;

        /// <summary>
        /// Queued under SCANNERSETTINGS rather than a name matching the separation settings
        /// themselves.
        /// </summary>
        public override string GetExecutionQueueName(SetSeparationSettingsCommand command) => "SCANNERSETTINGS";

        public override Task<bool> HandleCommandAsync(SetSeparationSettingsCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            bool stored = _settingsCache.Store(separationSettingsKey, JsonConvert.SerializeObject(command.SeparationSettings));
            if (stored)
            {
                _host.SendEvent(new GetSeparationSettingsEvent
                {
                    SeparationSettings = command.SeparationSettings
                }, command.InstanceId);
            }

            // The task reports whether the store succeeded; on false no event has been sent to the
            // host.
            tcs.SetResult(stored);
            return tcs.Task;
        }
    }
}

/*
 * Stores population settings as JSON in the settings cache under a fixed key and, only when the
 * cache accepts them, returns the same settings to the requesting instance as a
 * GetPopulationSettingsEvent, so the caller sees exactly what was kept.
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
    public class SetPopulationSettingsTypedCommandHandler : TypedCommandHandlerBase<SetPopulationSettingsCommand>
    {
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        /// <summary>
        /// Fixed cache key, so each call stores its settings under the same entry.
        /// </summary>
        private readonly string populationSettingsKey = "PopulationSettings";
        public SetPopulationSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override WebCaptureCommand CommandHandled => WebCaptureCommand.SetPopulationSettingsCommand;

        public override string GetExecutionQueueName(SetPopulationSettingsCommand command) => "POPULATIONSETTINGS";

        public override Task<bool> HandleCommandAsync(SetPopulationSettingsCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            // Json.NET serializes the settings with default options; the cache receives that
            // string rather than the object.
            bool stored = _settingsCache.Store(populationSettingsKey, JsonConvert.SerializeObject(command.PopulationSettings));
            if (stored)
            {
                _host.SendEvent(new GetPopulationSettingsEvent
                {
                    PopulationSettings = command.PopulationSettings
                }, command.InstanceId);
            }

            // The task reports whether the store succeeded; on false no event has been sent to the
            // host.
            tcs.SetResult(stored);
            return tcs.Task;
        }
    }
}

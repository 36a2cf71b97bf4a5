/*
 * Stores page removal settings as JSON in the settings cache under a fixed key and, only if the
 * cache reports success, sends the same settings back to the requesting instance as a
 * GetPageRemovalSettingsEvent, so the caller sees what was kept.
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
    public class SetPageRemovalSettingsTypedCommandHandler : TypedCommandHandlerBase<SetPageRemovalSettingsCommand>
    {
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        /// <summary>
        /// Fixed cache key, so each call stores its settings under the same entry.
        /// </summary>
        private readonly string pageRemovalSettingsKey = "PageRemovalSettings";
        public SetPageRemovalSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override WebCaptureCommand CommandHandled => WebCaptureCommand.SetPageRemovalSettingsCommand;

        public override string GetExecutionQueueName(SetPageRemovalSettingsCommand command) => "PAGEREMOVALSETTINGS";

        public override Task<bool> HandleCommandAsync(SetPageRemovalSettingsCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            // The settings are serialized with Json.NET default options; the cache keeps the
            // resulting string, not the settings object.
            bool stored = _settingsCache.Store(pageRemovalSettingsKey, JsonConvert.SerializeObject(command.PageRemovalSettings));
            if (stored)
            {
                _host.SendEvent(new GetPageRemovalSettingsEvent
                {
                    PageRemovalSettings = command.PageRemovalSettings
                }, command.InstanceId);
            }

            // The task carries the store outcome: false when the cache refused the value, in which
            // case no event was sent.
            tcs.SetResult(stored);
            return tcs.Task;
        }
    }
}

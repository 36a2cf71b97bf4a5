/*
 * Saves the command's scanner settings as JSON under the "ScannerSettings" key of the settings
 * cache, the key GetScannerSettingsTypedCommandHandler reads, and echoes them back to the
 * requesting instance when the store succeeds.
 */
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration;
using Newtonsoft.Json;

namespace WebCapture.Services.Handlers
{
    public class SetScannerSettingsTypedCommandHandler : TypedCommandHandlerBase<SetScannerSettingsCommand>
    {
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.SetScannerSettingsCommand;

        public SetScannerSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override string GetExecutionQueueName(SetScannerSettingsCommand command)
        {
            return "SCANNERSETTINGS";
        }

        public override Task<bool> HandleCommandAsync(SetScannerSettingsCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();


            string scannerSettingsKey = "ScannerSettings";
            bool stored = _settingsCache.Store(scannerSettingsKey, JsonConvert.SerializeObject(command.ScannerSettings));
            // The event is sent only when the cache reports a successful store. It is the same
            // GetScannerSettingsEvent the get handler sends, so clients receive a save and a read
            // in one shape, and the task's result is the store flag.
            if (stored)
            {
                _host.SendEvent(new GetScannerSettingsEvent { ScannerSettings = command.ScannerSettings }, command.InstanceId);
            }
            tcs.SetResult(stored);
            return tcs.Task;
        }
    }
}

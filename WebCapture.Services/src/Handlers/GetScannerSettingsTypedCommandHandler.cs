/*
 * Reads the scanner settings stored as JSON under the "ScannerSettings" key of the settings cache,
 * the same key SetScannerSettingsTypedCommandHandler writes. It sends them to the requesting
 * instance as a ScannerSettings object, and the task result is true once the event is sent.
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
    public class GetScannerSettingsTypedCommandHandler : TypedCommandHandlerBase<GetScannerSettingsCommand>
    {
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetScannerSettingsCommand; 

        public GetScannerSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override string GetExecutionQueueName(GetScannerSettingsCommand command)
        {
            return "SCANNERSETTINGS";
        }

        public override Task<bool> HandleCommandAsync(GetScannerSettingsCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            string scannerSettingsKey = "ScannerSettings";
            var scannerSettingsStr = _settingsCache.GetSetting(scannerSettingsKey);


            // A null, empty or whitespace string yields a null ScannerSettings in the event
            // instead of a deserialization attempt; text that is not valid JSON for
            // ScannerSettings throws before the event is sent and before the result is set.
            _host.SendEvent(new GetScannerSettingsEvent { ScannerSettings = !string.IsNullOrWhiteSpace(scannerSettingsStr) ? JsonConvert.DeserializeObject<ScannerSettings>(scannerSettingsStr) : null }, command.InstanceId);
            tcs.SetResult(true);
            return tcs.Task;
        }
    }
}

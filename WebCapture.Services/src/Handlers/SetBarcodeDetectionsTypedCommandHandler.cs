/*
 * Saves the barcode detection list as JSON in the settings cache under a fixed key and, when the
 * cache accepts it, echoes the same list back to the sending instance as a
 * GetBarcodeDetectionsEvent, so its view matches what was stored.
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
    public class SetBarcodeDetectionsTypedCommandHandler : TypedCommandHandlerBase<SetBarcodeDetectionsCommand>
    {
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        /// <summary>
        /// Fixed cache key, so each call stores its list under the same entry.
        /// </summary>
        private readonly string barcodeDetectionsKey = "BarcodeDetections";
        public SetBarcodeDetectionsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override WebCaptureCommand CommandHandled => WebCaptureCommand.SetBarcodeDetectionsCommand;

        public override string GetExecutionQueueName(SetBarcodeDetectionsCommand command) => "BARCODEDETECTIONS";

        public override Task<bool> HandleCommandAsync(SetBarcodeDetectionsCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            if (_settingsCache.Store(barcodeDetectionsKey, JsonConvert.SerializeObject(command.BarcodeDetections)))
            {
                _host.SendEvent(new GetBarcodeDetectionsEvent
                {
                    BarcodeDetections = command.BarcodeDetections
                }, command.InstanceId);
            }

            // This result is true on both branches of the store check, unlike the other settings
            // handlers here, so a refused store shows only as the missing event.
            tcs.SetResult(true);
            return tcs.Task;
        }
    }
}

/*
 * Answers a barcode-detections request: it reads the "BarcodeDetections" setting from the settings
 * cache, turns it into a BarcodeDetectionConfigurations object and sends it to the host as a
 * GetBarcodeDetectionsEvent tagged with the command's InstanceId. All work runs synchronously, so
 * the task handed back is already complete.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class GetBarcodeDetectionsTypedCommandHandler : TypedCommandHandlerBase<GetBarcodeDetectionsCommand>
    {
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetBarcodeDetectionsCommand;
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        private readonly string barcodeDetectionsKey = "BarcodeDetections";

        public GetBarcodeDetectionsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override string GetExecutionQueueName(GetBarcodeDetectionsCommand command)
        {
            // Fixed name, independent of the command's contents.
            return "BARCODEDETECTIONS";
        }

        public override Task<bool> HandleCommandAsync(GetBarcodeDetectionsCommand command)
        {
            TaskCompletionSource<bool> resultTcs = new TaskCompletionSource<bool>();

            string barcodeDetectionsSetting = _settingsCache.GetSetting(barcodeDetectionsKey);

            _host.SendEvent(new GetBarcodeDetectionsEvent()
            {
                BarcodeDetections = string.IsNullOrWhiteSpace(barcodeDetectionsSetting)
                ? new BarcodeDetectionConfigurations()
                {
                    Configurations = new List<BarcodeDetectionConfiguration>()
                }
                : JsonConvert.DeserializeObject<BarcodeDetectionConfigurations>(barcodeDetectionsSetting)
            }, command.InstanceId);
 
            // The result is always true once SendEvent returns; nothing here reports a failure
            // through the task.
            resultTcs.SetResult(true);
            return resultTcs.Task;
        }
    }
}

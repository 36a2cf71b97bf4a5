/*
 * Answers a separation settings request by reading the "SeparationSettings" value from the
 * settings cache, deserializing it as SeparationSettings and sending it to the host as a
 * GetSeparationSettingsEvent tagged with the command's InstanceId. The method finishes all of this
 * before returning an already completed task carrying true.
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
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class GetSeparationSettingsTypedCommandHandler : TypedCommandHandlerBase<GetSeparationSettingsCommand>
    {
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetSeparationSettingsCommand;
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        private readonly string separationSettingsKey = "SeparationSettings";
        private readonly int defaultBlankPageBytesThreshold = -1;
        private readonly List<int> defaultPagesPerDocumentOptions = new List<int>() { 1, 2, 5, 10, 25, 50 };
        
        public GetSeparationSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override string GetExecutionQueueName(GetSeparationSettingsCommand command)
        {
            // Same name for every command of this type, whatever it contains.
            return "SEPARATIONSETTINGS";
        }

        public override Task<bool> HandleCommandAsync(GetSeparationSettingsCommand command)
        {
            TaskCompletionSource<bool> resultTcs = new TaskCompletionSource<bool>();

            // The setting is fetched anew on every call rather than kept in a field.
            string separationSettingsSetting = _settingsCache.GetSetting(separationSettingsKey);

            _host.SendEvent(new GetSeparationSettingsEvent()
            {
                SeparationSettings = string.IsNullOrWhiteSpace(separationSettingsSetting)
                ? new SeparationSettings()
                {
                    Type = SeparationType.None,
                    Settings = string.Empty
                }
                : JsonConvert.DeserializeObject<SeparationSettings>(separationSettingsSetting)
            }, command.InstanceId);
 
            // Nothing here yields false; errors surface as exceptions from the call.
            resultTcs.SetResult(true);
            return resultTcs.Task;
        }
    }
}

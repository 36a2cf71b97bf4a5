/*
 * Answers a population settings request: the "PopulationSettings" text from the settings cache
 * becomes a PopulationSettings object, which is sent to the host in a GetPopulationSettingsEvent
 * addressed with the command's InstanceId. Everything happens synchronously inside
 * HandleCommandAsync.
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
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class GetPopulationSettingsTypedCommandHandler : TypedCommandHandlerBase<GetPopulationSettingsCommand>
    {
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetPopulationSettingsCommand;
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        /// <summary>
        /// Cache key whose value is read as JSON for PopulationSettings.
        /// </summary>
        private readonly string populationSettingsKey = "PopulationSettings";

        public GetPopulationSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override string GetExecutionQueueName(GetPopulationSettingsCommand command)
        {
            return "POPULATIONSETTINGS";
        }

        public override Task<bool> HandleCommandAsync(GetPopulationSettingsCommand command)
        {
            TaskCompletionSource<bool> resultTcs = new TaskCompletionSource<bool>();

            string populationSettingsSetting = _settingsCache.GetSetting(populationSettingsKey);

            _host.SendEvent(new GetPopulationSettingsEvent()
            {
                PopulationSettings = string.IsNullOrWhiteSpace(populationSettingsSetting)
                ? new PopulationSettings()
                {
                    Type = PopulationType.None,
                    Settings = ""
                }
                : JsonConvert.DeserializeObject<PopulationSettings>(populationSettingsSetting)
            }, command.InstanceId);
 
            // Task is finished here with true; a throw from the cache, the deserializer or
            // SendEvent escapes the call itself instead of faulting the task.
            resultTcs.SetResult(true);
            return resultTcs.Task;
        }
    }
}

/*
 * Answers a page-removal settings request by reading the "PageRemovalSettings" value from the
 * settings cache, deserializing it as PageRemovalSettings and sending it to the host in a
 * GetPageRemovalSettingsEvent for the requesting instance. The method does its work before
 * returning and hands back a task that has already completed.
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
    public class GetPageRemovalSettingsTypedCommandHandler : TypedCommandHandlerBase<GetPageRemovalSettingsCommand>
    {
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetPageRemovalSettingsCommand;
        private readonly ISettingsCache _settingsCache;
        private readonly IHostCommunication _host;
        private readonly ILogger _logger;
        private readonly string pageRemovalSettingsKey = "PageRemovalSettings";

        public GetPageRemovalSettingsTypedCommandHandler(ISettingsCache settingsCache, IHostCommunication host, ILogger logger)
        {
            _settingsCache = settingsCache;
            _host = host;
            _logger = logger;
        }

        public override string GetExecutionQueueName(GetPageRemovalSettingsCommand command)
        {
            // Constant queue name; the command is not inspected.
            return "PAGEREMOVALSETTINGS";
        }

        public override Task<bool> HandleCommandAsync(GetPageRemovalSettingsCommand command)
        {
            TaskCompletionSource<bool> resultTcs = new TaskCompletionSource<bool>();

            string pageRemovalSettingsSetting = _settingsCache.GetSetting(pageRemovalSettingsKey);

            _host.SendEvent(new GetPageRemovalSettingsEvent()
            {
                PageRemovalSettings = string.IsNullOrWhiteSpace(pageRemovalSettingsSetting)
                ? new PageRemovalSettings()
                {
                    Type = PageRemovalType.None,
                    Settings = ""
                }
                : JsonConvert.DeserializeObject<PageRemovalSettings>(pageRemovalSettingsSetting)
            }, command.InstanceId);
 
            // Completed before returning, so awaiting it never waits.
            resultTcs.SetResult(true);
            return resultTcs.Task;
        }
    }
}

using System;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts;
using WebCapture.Contracts.Events;
using System.Threading.Tasks;
using System.Collections.Generic;
using EVVIVO.ScanHost.Contracts;
using EVVIVO.Logging.Contracts;
using WebCapture.Contracts.Image;

namespace WebCapture.Services.Handlers
{
    public class GetAvailableScannersTypedCommandHandler : TypedCommandHandlerBase<GetAvailableScannersCommand>
    {
        #region Readonly Fields

        private readonly IHostCommunication _host;
        private readonly IImageCapturer[] _imageCapturers;
        private ILogger _logger;
        #endregion Readonly Fields

        #region Public Constructors

        public GetAvailableScannersTypedCommandHandler(
         IHostCommunication host, IImageCapturer[] imageCapturers, ILogger logger)
        {
            _logger = logger;
            _host = host;
            _imageCapturers = imageCapturers;
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.GetAvailableScannersCommand;

        #endregion Properties

            #region Public Methods

        /// <summary>
        /// This method determines what queue the Available Scanners command should be added to based.
        /// </summary>
        /// <param name="command">The GetAvailableScannersCommand</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(GetAvailableScannersCommand command) => "SCANNERINFORMATION";

        /// <summary>
        /// Gets the available scanners for the current system.
        /// </summary>
        /// <param name="command">The GetAvailableScannersCommand</param>
        /// <returns>Whether it was successful or not.</returns>
        public override Task<bool> HandleCommandAsync(GetAvailableScannersCommand command)
        {
            // Prepare for task based async by setting up a task completionSource
            var retValue = new TaskCompletionSource<bool>();

            var scanners = new List<ScannerInformation>();

            if (_imageCapturers != null && _imageCapturers.Length > 0)
            {
                foreach (var imageCapturer in _imageCapturers)
                {
                    if (imageCapturer is IScannerInformationProvider scannerInformationProvider)
                    {
                        try
                        {
                            var availableScanners = scannerInformationProvider.GetAvailableScanners();
                            scanners.AddRange(availableScanners);
                        }
                        catch (Exception ex)
                        {
                            _logger.Critical(ex.ToString());
                            _host.SendEvent(new ScannerUnavailableEvent(), command.InstanceId);
                            retValue.SetResult(false);
                            break;
                        }
                    }
                }
            }

            _host.SendEvent(new GetAvailableScannersEvent
            {
                Scanners = scanners
            }, command.InstanceId);

            retValue.TrySetResult(true);
            return retValue.Task;
        }

        #endregion Public Methods
    }
}

/*
 * Handles a scan-import command by choosing the image capturer whose type matches the requested
 * scanner, checking that the scanner can be seen, and then running capture and page processing
 * side by side. Capturer callbacks push each scanned page into a blocking collection, and a
 * background task drains that collection through HandleImport. The returned task is resolved with
 * a completed event when the pages have been processed, or with a failed event on any error path.
 * Scan-time profile settings are applied before capture begins, so they are in place for the pages
 * that follow.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts.Services;
using EVVIVO.Logging.Contracts;
using System.Collections.Generic;
using EVVIVO.ScanHost.Contracts;

namespace WebCapture.Services.Handlers
{

    public class ImportScanTypedCommandHandler : ImportBaseTypedCommandHandler<ImportScanCommand>
    {
        #region Readonly Fields

        /// <summary>
        /// Candidate capturers; each command uses the first one whose Type equals the command's
        /// scanner type.
        /// </summary>
        private readonly IImageCapturer[] _imageCapturers;

        private readonly IRunActionOnUIThread _uiThreadActionRunner;

        #endregion Readonly Fields

        #region Public Constructors

        public ImportScanTypedCommandHandler(
            IWebCaptureConfiguration webCaptureConfiguration,
            IImageStore imageStore,
            IDocumentFileCache documentFileCache,
            IThumbnailCache thumbnailCache,
            IHostCommunication host,
            IImageTransformationProcessor processor,
            IBatchProcessor batchProcessor,
            IBarcodeDetector barcodeDetector,
            IScanProfileProcessor scanProfileProcessor,
            ILogger logger,
            IRunActionOnUIThread uiThreadActionRunner,
            IImageCapturer[] imageCapturers)
            : base(webCaptureConfiguration, imageStore, thumbnailCache, host, processor, batchProcessor, barcodeDetector, scanProfileProcessor, logger)
        {
            _uiThreadActionRunner = uiThreadActionRunner;
            _imageCapturers = imageCapturers;
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.ImportScanCommand;

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// This method determines what queue the scan command should be added to.
        /// </summary>
        /// <param name="command">The ImportScanCommand</param>
        /// <returns>The Scan Queue name to be processed.</returns>
        public override string GetExecutionQueueName(ImportScanCommand command) => "SCAN";

        /// <summary>
        /// Handles the import of scanned documents
        /// </summary>
        public override Task<bool> HandleCommandAsync(ImportScanCommand command)
        {
            var taskSource = new TaskCompletionSource<bool>();
            try
            {
                // First throws when no capturer matches, and the outer catch then logs the error
                // and resolves the task as failed.
                var imageCapturer = _imageCapturers.First(c => c.Type == command.ScannerSettings.ScannerInformation.ScannerType);
                if (ScannerIsAvailable(imageCapturer, command.ScannerSettings.ScannerInformation.ScannerId, command.ScannerSettings.ScannerInformation.ScannerName))
                {
                    // Only sent once the availability check has passed, so an unavailable scanner
                    // never reports a start.
                    _host.SendEvent(new ScanStartedEvent(), command.InstanceId);

                    _scanProfileProcessor.UpdateCurrentScanTimeSettings(command.SeparationSettings, command.PopulationSettings, command.PageRemovalSettings);

                    // Producer/consumer handoff: capturer callbacks add pages here and the
                    // processing task takes them in arrival order.
                    var imagesToProcess = new BlockingCollection<ImportImage>();
                    // If Begin throws, CompleteAdding is never called, so cancelling this token is
                    // the only thing that releases the consumer from its wait.
                    var captureFailed = new System.Threading.CancellationTokenSource();
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            System.Threading.Thread.CurrentThread.Name = "Scan Processing Thread";
                            // The consuming enumerable blocks until a page arrives or adding is
                            // completed; cancellation makes it throw, which the catch below turns
                            // into a failed result.
                            int pageCount = HandleImport(imagesToProcess.GetConsumingEnumerable(captureFailed.Token), command);
                            ResolveTask(taskSource, true, new ScanCompletedEvent { ScannedPageCount = pageCount }, command.InstanceId);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Unable to process scanned document.", ex);
                            ResolveTask(taskSource, false, new ScanFailedEvent(), command.InstanceId);
                        }
                        finally
                        {
                            imagesToProcess.Dispose();
                        }
                    });

                    try
                    {
                        // Callbacks in order: one per captured page, one when capture ends (which
                        // completes the collection and lets HandleImport finish), and one that
                        // forwards scanner messages to the host.
                        imageCapturer.Begin((s, wasCompressed, wasRescan) =>
                        {
                            if (_scanProfileProcessor.BarcodingRequired)
                            {
                                // The page is queued for barcode detection before it reaches the
                                // processing thread, and only when the current profile requires
                                // barcodes.
                                _barcodeDetector.Enqueue(s.FilePath);
                            }

                            imagesToProcess.Add(new ImportImage(s, s.FilePath, wasCompressed, wasRescan));
                        },
                            () => imagesToProcess.CompleteAdding(), messages =>
                            {
                                _host.SendEvent(new ScanMessagesEvent { Messages = messages }, command.InstanceId);
                            },
                            command.ScannerSettings.ScannerInformation.ScannerId,
                            command.ScannerSettings.ScannerInformation.ScannerName,
                            command.ScannerSettings.ScanSettings,
                            command.RescanSettings.PageIdsToOverwrite);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("Unable to scan documents.", ex);
                        // Ends the consumer's wait, and the processing task then resolves the task
                        // with a failed event.
                        captureFailed.Cancel();
                    }
                }
                else
                {
                    // Both events go to the same instance: the cause first, then the generic
                    // failure.
                    _host.SendEvent(new ScannerUnavailableEvent(), command.InstanceId);
                    ResolveTask(taskSource, false, new ScanFailedEvent(), command.InstanceId);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to scan documents.", ex);
                ResolveTask(taskSource, false, new ScanFailedEvent(), command.InstanceId);
            }

            // Returned as soon as capture has been started or has failed; the result is set later
            // by the processing task or by one of the failure paths above.
            return taskSource.Task;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Capturers that cannot list scanners are assumed available. Otherwise the list is polled
        /// up to retries times, matching by id or by name. The calling thread sleeps one second
        /// after every miss, so with the default of 2 a missing scanner costs two checks and about
        /// two seconds before false is returned, and retries of 0 returns false at once.
        /// </summary>
        private bool ScannerIsAvailable(IImageCapturer imageCapturer, string scannerId, string scannerName, int retries = 2)
        {
            if (!(imageCapturer is IScannerInformationProvider scannerInformationProvider))
            {
                return true; // THIRD PARTY OR AS-IS; NO WAY TO KNOW
            }

            for (int i = 0; i < retries; i++)
            {
                if (scannerInformationProvider.GetAvailableScanners().Any(s => s.ScannerId == scannerId || s.ScannerName == scannerName))
                {
                    return true;
                }
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            }

            return false;
        }
        #endregion Private Methods
    }
}

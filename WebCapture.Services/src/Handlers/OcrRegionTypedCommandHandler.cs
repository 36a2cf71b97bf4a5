/*
 * Recognises text in a rectangle picked on a stored image. The image is loaded from the image
 * store, the rectangle is checked against the image's width and height, and the cropped area is
 * handed to the OCR manager's queue. The returned task is completed from the manager's callback,
 * once the response has been trimmed and sent to the host as an OcrCompletedEvent, so a caller
 * awaiting it waits for the recognition result and not just for the queuing.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Ocr;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
using EVVIVO.Pas.Ocr.Contracts;
using EVVIVO.Ocr.Pas.Worker;
using WebCapture.Contracts.Image;

namespace WebCapture.Services.Handlers
{
    public class OcrRegionTypedCommandHandler : TypedCommandHandlerBase<OcrRegionCommand>
    {
        #region Readonly Fields

        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _imageStore;
        private readonly IOcrManager _manager;
        private readonly ILogger _logger;

        #endregion Readonly Fields
        #region Public Constructors

        public OcrRegionTypedCommandHandler(IHostCommunication host, IBatchProcessor batchProcessor, IImageStore imageStore, IOcrManager manager, ILogger logger)
        {
            _host = host;
            _batchProcessor = batchProcessor;
            _manager = manager;
            _imageStore = imageStore;
            _logger = logger;
           
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// This is the command type that the handler handles
        /// </summary>
        public override WebCaptureCommand CommandHandled => WebCaptureCommand.OcrRegionCommand;

        #endregion Properties

            #region Public Methods

        /// <summary>
        /// This method determines what queue the OCR region command should be added to.
        /// </summary>
        /// <param name="command">The OcrRegionCommand</param>
        /// <returns>The Queue name to be processed.</returns>
        public override string GetExecutionQueueName(OcrRegionCommand command) => "OCR";

        /// <summary>
        /// OCRs the image region selected.
        /// </summary>
        /// <param name="command">The OcrRegionCommand</param>
        /// <returns>A boolean</returns>
        public override Task<bool> HandleCommandAsync(OcrRegionCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            try
            {
                var imageGuid = command.ImageGuid;
                var cropRegion = command.Region;

                    // The stream stays open around the image because an image built with
                    // Image.FromStream needs its stream for as long as it is used.
                    using (var imageStream =_imageStore.Retrieve(imageGuid).GetStream())
                    {
                        using (var img = Image.FromStream(imageStream))
                        {
                            var region = ImageUtility.ValidateDimensions(cropRegion, img.Width, img.Height);
                            // Rectangle.Empty from ValidateDimensions means the region was
                            // rejected; nothing is queued and the task completes with false.
                            if (region != Rectangle.Empty)
                            {
                                var cropped = ImageUtility.Crop(img, region, false);
                                // Since the cropped image is passed to the queue, it is disposed
                                // in this callback after the response is handled, not by the using
                                // blocks that dispose the source image and stream.
                                _manager.AddToOcrQueue(cropped, response =>
                                {
                                    // Leading and trailing whitespace is removed from the
                                    // recognised text in place, before the response is copied into
                                    // the DTO.
                                    response.Result.Text = response.Result.Text.Trim();
                                    _host.SendEvent(new OcrCompletedEvent
                                    {
                                        OcrResponse = new OcrResponseDTO(response)
                                    }, command.InstanceId);
                                    cropped.Dispose();
                                    tcs.SetResult(true);
                                });
                            }
                            else
                            {
                                tcs.SetResult(false);
                            }

                        }
                    }

                return tcs.Task;
            }
            catch (Exception ex)
            {
                // Failures while retrieving, decoding or cropping the image, or while queuing it,
                // are logged as errors and reported as a false result rather than a faulted task.
                _logger.Error(ex.ToString());
                tcs.SetResult(false);
                return tcs.Task;
            }
        }

        #endregion Public Methods
    }
}

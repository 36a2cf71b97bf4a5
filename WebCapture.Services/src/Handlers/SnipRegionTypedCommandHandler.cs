/*
 * Crops a requested region out of a stored page image and adds the crop to the same document as a
 * new page. The source page's order is looked up, its image is loaded from the image store, and
 * the region is checked against the image size. A valid crop is saved as TIFF under a new id,
 * pushed to the batch and announced to the host with an ImageSnippedEvent. The returned task is
 * already completed: true after a successful snip, false when the region is rejected or when an
 * exception is caught and logged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using EVVIVO.Pas.Ocr.Contracts;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class SnipRegionTypedCommandHandler : TypedCommandHandlerBase<SnipRegionCommand>
    {
        private readonly IHostCommunication _host;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _imageStore;
        private readonly IOcrManager _manager;
        private readonly ILogger _logger;

        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.SnipRegionCommand;

        public SnipRegionTypedCommandHandler(
            IHostCommunication host,
            IBatchProcessor batchProcessor,
            IImageStore imageStore,
            IOcrManager manager,
            ILogger logger)
        {
            _host = host;
            _batchProcessor = batchProcessor;
            _imageStore = imageStore;
            _manager = manager;
            _logger = logger;
        }

        public override string GetExecutionQueueName(SnipRegionCommand command)
        {
            return "Snip";
        }

        public override Task<bool> HandleCommandAsync(SnipRegionCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            // This lookup is outside the try, so a failure here propagates to the caller rather
            // than yielding false.
            int pageNumber = (int)_batchProcessor.GetPageImage(command.BatchName, command.DocumentId, command.ImageId).PageOrder;

            try
            {
                using (var stream = _imageStore.Retrieve(command.ImageId).GetStream())
                {
                    using (Image orig = Image.FromStream(stream))
                    {
                        Rectangle selectedRegion = ImageUtility.ValidateDimensions(command.Region, orig.Width, orig.Height, 10, 10);
                        // ValidateDimensions returns Rectangle.Empty for a region it rejects; in
                        // that case nothing is stored, no event is sent and the result is false.
                        if (selectedRegion != Rectangle.Empty)
                        {
                            using (Image image = ImageUtility.Crop(orig, selectedRegion, true))
                            {
                                using (var memStream = new MemoryStream())
                                {

                                    image.Save(memStream, ImageFormat.Tiff);
                                    // Rewinding after Save lets the store read the TIFF from its
                                    // first byte; the length is taken here, before the stream is
                                    // handed to the store.
                                    memStream.Position = 0;
                                    var id = Guid.NewGuid();
                                    var length = memStream.Length;

                                    _imageStore.Store(new StreamImage(id, memStream), true);

                                    // The crop is pushed with the source page's order number as
                                    // its page number.
                                    _batchProcessor.PushPage(command.BatchName, command.DocumentId, id, length, pageNumber);
                                }
                            }

                            // The batch is fetched after PushPage, so the event carries the batch
                            // as it stands once the new page has been added.
                            _host.SendEvent(new ImageSnippedEvent()
                            {
                                ImageId = command.ImageId,
                                TargetPageNumber = pageNumber,
                                Batch = _batchProcessor.GetBatch(command.BatchName),
                                SourceBatchName = command.BatchName,
                                SourceDocumentId = command.DocumentId,
                                TargetDocumentId = command.DocumentId
                            }, command.InstanceId);
                            tcs.SetResult(true);

                        }
                        else
                        {
                            tcs.SetResult(false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The full exception text is logged and the caller only sees false.
                this._logger.Error(e.ToString());
                tcs.SetResult(false);
            }

            return tcs.Task;
        }
    }
}

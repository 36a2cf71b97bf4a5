/*
 * Rotates a stored page image by -90, 90 or 180 degrees through the transformation processor and
 * writes the rotated image back to the store. It then brings the caches in line: a cached
 * thumbnail is rotated and re-sent, while a cached preview is purged so a later preview request
 * rebuilds it from the rotated stored image. Finally the client is sent an ImageRotatedEvent. The
 * result comes through a TaskCompletionSource set from the processing continuation, which passes
 * faults and cancellation on as they are.
 */
using EVVIVO.Logging.Contracts;
using System.Drawing;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class ImageRotateTypedCommandHandler : TypedCommandHandlerBase<ImageRotateCommand>
    {
        private readonly IImageStore _store;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        private readonly IHostCommunication _host;
        private readonly IImageTransformationProcessor _processor;
        private readonly IBatchProcessor _batchProcessor;
        private readonly ILogger _logger;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.ImageRotateCommand;

        public ImageRotateTypedCommandHandler(
            IImageStore store,
            IThumbnailCache thumbnailCache,
            IPreviewCache previewCache,
            IHostCommunication host,
            IImageTransformationProcessor processor,
            IBatchProcessor batchProcessor,
            ILogger logger)
        {
            _store = store;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
            _host = host;
            _processor = processor;
            _batchProcessor = batchProcessor;
            _logger = logger;
        }

        public override string GetExecutionQueueName(ImageRotateCommand command)
        {
            // Built the same way as the preview handler's queue name, ImageProcess_ plus an id, so
            // the two match whenever the ids match.
            return $"{WebCaptureQueue.ImageProcess}_{command.ImageId}";
        }

        public override Task<bool> HandleCommandAsync(ImageRotateCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            RotateFlipType rotateType;
            // -90 maps to Rotate270FlipNone because a quarter turn back equals three quarter turns
            // forward; any other value, such as 0 or 270, returns true without touching the image.
            switch (command.RotateDegrees)
            {
                case -90:
                    rotateType = RotateFlipType.Rotate270FlipNone;
                    break;
                case 90:
                    rotateType = RotateFlipType.Rotate90FlipNone;
                    break;
                case 180:
                    rotateType = RotateFlipType.Rotate180FlipNone;
                    break;
                default:
                    tcs.SetResult(true);
                    return tcs.Task;
            }

            //Get the actual width image to rotate
            var imageToProcess = _store.Retrieve(command.ImageId);

            //Build our transformation
            var rotateImageTransformation = new RotateImageTransformation(rotateType, ImageTransmittedQuality.Preview, _logger);
            // For an accepted angle the result is set only inside this continuation, so the
            // returned task stays pending until the rotation finishes.
            _processor.AddImageForProcessing(imageToProcess, rotateImageTransformation)
                .ContinueWith(res =>
                {
                    // The inner exceptions are passed on as the task's exceptions, and a
                    // cancellation stays a cancellation, so the caller sees neither as a plain
                    // false.
                    if (res.IsFaulted)
                    {
                        tcs.SetException(res.Exception.InnerExceptions);
                        return;
                    }

                    if (res.IsCanceled)
                    {
                        tcs.SetCanceled();
                        return;
                    }

                    // A completed rotation that returns a null image counts as a failure and gives
                    // false.
                    if (res.Result != null)
                    {
                        //Add image to the store
                        _store.Store(res.Result, true);

                        //Retrieve the thumbnail and re-send thumbnail
                        var currentThumbnail = _thumbnailCache.Retrieve(res.Result.ImageUUID);
                        // Only an existing cached thumbnail is rotated, and it is turned with the
                        // same RotateFlipType rather than rebuilt from the rotated full image.
                        if (currentThumbnail.Exists())
                        {
                            var imageTransformationProcessorForThumbnail = new RotateImageTransformation(rotateType, ImageTransmittedQuality.Thumbnail, _logger);
                            _processor.AddImageForProcessing(currentThumbnail, imageTransformationProcessorForThumbnail)
                                .ContinueWith(img =>
                                {
                                    //Send thumbnail back
                                    if (img.Result == null)
                                    {
                                        tcs.SetResult(false);
                                        return;
                                    }

                                    // The page order is looked up inside the continuation, at the
                                    // time the rotated thumbnail is ready.
                                    var pageInfoThumb = _batchProcessor.GetPageImage(command.BatchName, command.DocumentId, img.Result.ImageUUID);
                                    _thumbnailCache.Store(img.Result, false);

                                    _host.SendImage(img.Result, ImageTransmittedQuality.Thumbnail,
                                        command.BatchName, command.DocumentId, pageInfoThumb.PageOrder,
                                        command.InstanceId, CloseStream: true);
                                });
                        }

                        // The preview is dropped rather than rotated, because the preview handler
                        // regenerates from the store when its cache misses.
                        var currentPreview = _previewCache.Retrieve(res.Result.ImageUUID);
                        if (currentPreview.Exists())
                        {
                            //Flush preview
                            _previewCache.Purge(res.Result.ImageUUID);
                        }

                        // The event and the true result do not wait for the thumbnail
                        // continuation, so the client may receive them before the rotated
                        // thumbnail.
                        _host.SendEvent(new ImageRotatedEvent
                        {
                            BatchName = command.BatchName,
                            DocumentId = command.DocumentId,
                            ImageId = command.ImageId,
                            RotateDegrees = command.RotateDegrees
                        }, command.InstanceId);
                        tcs.SetResult(true);
                    }
                    else
                    {
                        tcs.SetResult(false);
                    }
                });
            return tcs.Task;
        }
    }
}

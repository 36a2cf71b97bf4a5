/*
 * Answers a request for a page thumbnail in one of three ways: it sends a cached thumbnail, skips
 * the work when the processor already has a thumbnail transformation queued for that image, or
 * resizes the stored image, sends it and caches it. As in the preview handler, a
 * TaskCompletionSource carries the result so that a processing continuation can complete it later.
 * Any exception raised while setting up the work is logged with the image id and turned into a
 * false result, while failures inside processing show up as false through the continuation.
 */
using EVVIVO.Logging.Contracts;
using System;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class GetImageThumbnailTypedCommandHandler : TypedCommandHandlerBase<GetImageThumbnailCommand>
    {
        private readonly IWebCaptureConfiguration _webCaptureConfiguration;
        private readonly IImageStore _store;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IHostCommunication _host;
        private readonly IImageTransformationProcessor _processor;
        private readonly IBatchProcessor _batchProcessor;
        private readonly ILogger _logger;
        private readonly ResizeImageTransformation _resizeThumbnailTransform;

        public GetImageThumbnailTypedCommandHandler(IWebCaptureConfiguration webCaptureConfiguration, 
            IThumbnailCache thumbnailCache,
            IHostCommunication host,
            IImageTransformationProcessor processor,
            IImageStore store,
            IBatchProcessor batchProcessor,
            ILogger logger)
        {
            _webCaptureConfiguration = webCaptureConfiguration;
            _thumbnailCache = thumbnailCache;
            _host = host;
            _processor = processor;
            _store = store;
            _batchProcessor = batchProcessor;
            _logger = logger;
            // Thumbnail sizing comes from ThumbnailMaxLargeEdge and ThumbnailOutputImageFormat,
            // with both trailing flags false where the preview handler passes true.
            _resizeThumbnailTransform = new ResizeImageTransformation(_webCaptureConfiguration.ThumbnailMaxLargeEdge,
                                                                      _webCaptureConfiguration.ThumbnailOutputImageFormat,
                                                                      _logger,
                                                                      false,
                                                                      false);
        }

        public override string GetExecutionQueueName(GetImageThumbnailCommand command)
        {
            // Every thumbnail request shares the single ImageProcess queue, unlike previews and
            // rotations, which append the image id.
            return WebCaptureQueue.ImageProcess.ToString();
        }

        public override WebCaptureCommand CommandHandled { get; }
        public override Task<bool> HandleCommandAsync(GetImageThumbnailCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            try
            {
                // The PageOrder from this lookup is captured by the continuation below and sent
                // with whichever image goes out.
                var thumbpageInfo = _batchProcessor.GetPageImage(command.BatchName, 
                                                                 command.DocumentId, 
                                                                 command.RequestedImageThumbnail);

                //Thumbnail is in cache - issue command to send it out
                IImage imgThumbnailFromCache = _thumbnailCache.Retrieve(command.RequestedImageThumbnail);
                if (imgThumbnailFromCache.Exists())
                {
                    _host.SendImage(imgThumbnailFromCache,
                                    ImageTransmittedQuality.Thumbnail, 
                                    command.BatchName,
                                    command.DocumentId, 
                                    thumbpageInfo.PageOrder,
                                    command.InstanceId,
                                    CloseStream: true);                               

                    tcs.SetResult(true);
                }
                //OR the image is being processed as a thumbnail already
                else if (_processor.ImageTransformationQueued(command.RequestedImageThumbnail,
                                                              ImageTransmittedQuality.Thumbnail))
                {
                    tcs.SetResult(true);
                }
                else
                {
                    //Get the FileImage from the store and build a task to refresh the image thumbnail
                    var imageToProcess = _store.Retrieve(command.RequestedImageThumbnail);
                    // Only a completed task with a non-null image is sent and cached; a fault, a
                    // cancellation or a null result gives false.
                    _processor.AddImageForProcessing(imageToProcess, _resizeThumbnailTransform)
                        .ContinueWith(img =>
                        {
                            if (img.Status == TaskStatus.RanToCompletion && img.Result != null)
                            {
                                // The stream is left open because the image is next passed to the
                                // thumbnail cache.
                                _host.SendImage(img.Result,
                                    ImageTransmittedQuality.Thumbnail,
                                    command.BatchName,
                                    command.DocumentId,
                                    thumbpageInfo.PageOrder,
                                    command.InstanceId,
                                    CloseStream: false);

                                // Not awaited, so true is reported before the cache write
                                // completes.
                                _thumbnailCache.StoreAsync(img.Result, true);
                                tcs.SetResult(true);
                            }
                            else
                            {
                                tcs.SetResult(false);
                            }
                        });
                }
                

            }
            catch (Exception e)
            {
                // Only failures raised before the continuation reach here, such as from the page
                // lookup, the cache retrieval or the queueing call; failures during processing end
                // in the continuation's false branch.
                _logger.Error("Error Generating Thumbnail: " + command.RequestedImageThumbnail, e);
                tcs.SetResult(false);

            }

            return tcs.Task;
        }
    }
}

/*
 * Answers a request for an image's preview. If a preview is cached, it sends that; otherwise it
 * resizes the stored image through the transformation processor, sends the result and caches it.
 * The returned task is completed through a TaskCompletionSource rather than awaited, so its result
 * can come from a continuation that runs after processing finishes. The resize transformation is
 * built once in the constructor from configuration and reused for every request.
 */
using EVVIVO.Logging.Contracts;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public class GetImagePreviewTypedCommandHandler : TypedCommandHandlerBase<GetImagePreviewCommand>
    {
        private readonly IImageStore _store;
        private readonly IPreviewCache _previewCache;
        private readonly IHostCommunication _host;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.GetImagePreviewCommand;
        private readonly IImageTransformationProcessor _processor;
        private readonly IBatchProcessor _batchProcessor;
        private readonly ILogger _logger;
        private readonly ResizeImageTransformation _resizeImageTransformation;

        public GetImagePreviewTypedCommandHandler(
            IWebCaptureConfiguration webCaptureConfiguration,
            IImageStore store, 
            IPreviewCache previewCache,
            IHostCommunication host,
            IImageTransformationProcessor processor,
            IBatchProcessor batchProcessor,
            ILogger logger)
        {
            _store = store;
            _previewCache = previewCache;
            _host = host;
            _processor = processor;
            _batchProcessor = batchProcessor;
            _logger = logger;
            // One shared transformation per handler, sized from PreviewMaxSmallEdge and
            // PreviewOutputImageFormat; the two trailing flags are passed as given.
            _resizeImageTransformation = new ResizeImageTransformation(webCaptureConfiguration.PreviewMaxSmallEdge, 
                                                                       webCaptureConfiguration.PreviewOutputImageFormat,
                                                                       logger,
                                                                       true, 
                                                                       true);
        }

        public override string GetExecutionQueueName(GetImagePreviewCommand command)
        {
            // The queue name includes the image id, such as ImageProcess_ followed by the id, so
            // requests for one image share a queue while different images get separate queues.
            return $"{WebCaptureQueue.ImageProcess}_{command.RequestedImagePreview}";
        }

        public override Task<bool> HandleCommandAsync(GetImagePreviewCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();
            // Page info is looked up before the cache check because both branches need its
            // PageOrder to place the image for the client.
            var thumbpageInfo = _batchProcessor.GetPageImage(command.RequestedBatch, 
                                                             command.RequestedDocument, 
                                                             command.RequestedImagePreview);

            //Handle Preview Cache
            IImage imgPreviewFromCache = _previewCache.Retrieve(command.RequestedImagePreview);
            if (imgPreviewFromCache.Exists())
            {
                // The cached copy is sent with its stream closed because nothing else uses it in
                // this branch.
                _host.SendImage(imgPreviewFromCache, 
                                ImageTransmittedQuality.Preview,
                                command.RequestedBatch, 
                                command.RequestedDocument, 
                                thumbpageInfo.PageOrder,
                                command.InstanceId, 
                                CloseStream: true);

                tcs.SetResult(true);
            }
            else
            {
                //Get the FileImage from the store and build a task to refresh the image preview
                var imageToProcess = _store.Retrieve(command.RequestedImagePreview);
                // The continuation runs whether processing succeeded, faulted or was cancelled;
                // only a completed task with a non-null image counts as success, and anything else
                // gives false.
                _processor.AddImageForProcessing(imageToProcess, _resizeImageTransformation)
                    .ContinueWith(img =>
                    {
                        if (img.Status == TaskStatus.RanToCompletion && img.Result != null)
                        {
                            // The stream stays open here because the same image object is handed
                            // to the preview cache right after.
                            _host.SendImage(img.Result, 
                                            ImageTransmittedQuality.Preview, 
                                            command.RequestedBatch, 
                                            command.RequestedDocument,
                                            thumbpageInfo.PageOrder, 
                                            command.InstanceId, 
                                            CloseStream: false);

                            // The store task is not awaited, so true is reported before the cache
                            // write finishes.
                            _previewCache.StoreAsync(img.Result, true);
                            tcs.SetResult(true);
                        }
                        else
                        {
                            tcs.SetResult(false);
                        }
                    });
            }

            return tcs.Task;
        }
    }
}

/*
 * The import pipeline that scans, file imports and screenshots share. Each imported page is added to
 * the batch in the order it arrives: the scan profile's rules (through the scan profile processor)
 * decide where a new document starts (barcode, blank page, page count), which index fields a
 * barcode fills and which pages are dropped; barcode results come from the barcode detector, which
 * read the page in a worker when it was enqueued. Every page added is announced to the page, with
 * its thumbnail when the image is small enough to make one at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services.Handlers
{
    public abstract class ImportBaseTypedCommandHandler<TCommand> : TypedCommandHandlerBase<TCommand> where TCommand : ICommand
    {
        private const string OriginalFileNameKey = "OriginalFileName";

        private readonly IWebCaptureConfiguration _webCaptureConfiguration;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IImageTransformationProcessor _processor;
        private readonly IBatchProcessor _batchProcessor;
        private readonly ResizeImageTransformation _resizeThumbnailTransform;

        protected readonly IImageStore _imageStore;
        protected readonly IHostCommunication _host;
        protected readonly IBarcodeDetector _barcodeDetector;
        protected readonly IScanProfileProcessor _scanProfileProcessor;
        protected readonly ILogger _logger;

        protected ImportBaseTypedCommandHandler(IWebCaptureConfiguration webCaptureConfiguration, IImageStore imageStore, IThumbnailCache thumbnailCache,
            IHostCommunication host, IImageTransformationProcessor processor, IBatchProcessor batchProcessor, IBarcodeDetector barcodeDetector,
            IScanProfileProcessor scanProfileProcessor, ILogger logger)
        {
            _webCaptureConfiguration = webCaptureConfiguration;
            _imageStore = imageStore;
            _thumbnailCache = thumbnailCache;
            _host = host;
            _processor = processor;
            _batchProcessor = batchProcessor;
            _barcodeDetector = barcodeDetector;
            _scanProfileProcessor = scanProfileProcessor;
            _logger = logger;
            _resizeThumbnailTransform = new ResizeImageTransformation(webCaptureConfiguration.ThumbnailMaxLargeEdge,
                                                                      webCaptureConfiguration.ThumbnailOutputImageFormat,
                                                                      logger,
                                                                      false,
                                                                      false);
        }

        /// <summary>
        /// Adds the imported pages to the command's batch: to the command's document (after its page ImageId when that is
        /// given), or to a new document. Returns the number of pages added.
        /// </summary>
        protected int HandleImport(IEnumerable<ImportImage> images, ImportCommand command)
        {
            var batch = _batchProcessor.GetBatch(command.BatchName) ?? throw new InvalidOperationException("The batch does not exist: " + command.BatchName);

            var document = command.DocumentId.HasValue ? batch.Documents.FirstOrDefault(d => d.DocumentId == command.DocumentId.Value) : null;
            int? targetIndex = null;
            if (document != null && command.ImageId.HasValue)
            {
                var index = document.Pages.FindIndex(p => p.PageImageId == command.ImageId.Value);
                targetIndex = index < 0 ? (int?)null : index + 1;
            }

            var pagesAdded = 0;
            var pageNumber = 0;
            var newDocumentBeforeNextPage = false;
            foreach (var image in images)
            {
                pageNumber++;

                // A rescanned page replaced the image of a page already in the batch.
                if (image.WasRescan)
                {
                    _thumbnailCache.Purge(image.ImageUUID);
                    continue;
                }

                // The new document is made when its first page arrives: an import that brings no page adds none.
                document = document ?? NewDocument(command, null);

                var barcodeResults = _barcodeDetector.GetBarcodeResultsTask(image.FilePath).Result;
                var detectedBarcodes = _barcodeDetector.FilterBarcodeResults(barcodeResults, image.FilePath, command.BarcodeDetectionConfigurations, pageNumber);

                var separation = _scanProfileProcessor.GetRequiredSeparations(detectedBarcodes, image, command.BatchName, document.DocumentId, document.ContentTypeId);
                if (separation != null && separation.RequiresRemoval)
                {
                    // A blank page separates documents and is not kept.
                    _imageStore.Purge(image.ImageUUID);
                    newDocumentBeforeNextPage = true;
                    continue;
                }

                if (separation != null || newDocumentBeforeNextPage)
                {
                    var contentTypeId = separation?.ContentTypeId?.ToString();
                    if (_batchProcessor.GetDocument(command.BatchName, document.DocumentId).Pages.Count > 0)
                    {
                        document = NewDocument(command, contentTypeId);
                        targetIndex = null;
                    }
                    else if (contentTypeId != null)
                    {
                        _batchProcessor.SetDocumentMetadata(command.BatchName, document.DocumentId, contentTypeId, null, false);
                        document.ContentTypeId = contentTypeId;
                    }
                    newDocumentBeforeNextPage = false;
                }

                foreach (var population in _scanProfileProcessor.GetFieldPopulations(detectedBarcodes, document.ContentTypeId))
                {
                    var fields = population.Value.Select(p => p.MetadataField).ToList();
                    if (population.Key == PropertyType.Batch)
                    {
                        _batchProcessor.SetBatchMetadata(command.BatchName, batch.ContentTypeId, fields, false);
                    }
                    else
                    {
                        _batchProcessor.SetDocumentMetadata(command.BatchName, document.DocumentId, document.ContentTypeId, fields, false);
                    }
                }

                if (_scanProfileProcessor.PageRemovalRequired(detectedBarcodes, document.ContentTypeId))
                {
                    _imageStore.Purge(image.ImageUUID);
                    continue;
                }

                var page = _batchProcessor.PushPage(command.BatchName, document.DocumentId, image.ImageUUID, image.GetLength(), targetIndex);
                if (targetIndex.HasValue)
                {
                    targetIndex++;
                }
                pagesAdded++;

                _host.SendEvent(new ImageScannedEvent { BatchName = command.BatchName, DocumentId = document.DocumentId, ImageId = image.ImageUUID }, command.InstanceId);

                if (ThresholdUtility.IsBelowThreshold(image, _webCaptureConfiguration.ThumbnailGenerationThreshold, true))
                {
                    SendThumbnail(image, command, document.DocumentId, page.PageOrder);
                }
            }

            _host.SendEvent(new CurrentWorkingBatchEvent { Batch = _batchProcessor.GetBatch(command.BatchName) }, command.InstanceId);
            return pagesAdded;
        }

        protected void ResolveTask(TaskCompletionSource<bool> taskSource, bool result, IEvent ev, Guid instanceId)
        {
            _host.SendEvent(ev, instanceId);
            taskSource.TrySetResult(result);
        }

        private Document NewDocument(ImportCommand command, string contentTypeId)
        {
            var document = _batchProcessor.PushDocument(command.BatchName, Guid.NewGuid(), contentTypeId ?? "");
            if (!string.IsNullOrEmpty(command.OriginalFileName))
            {
                _batchProcessor.SetDocumentMetadata(command.BatchName, document.DocumentId, document.ContentTypeId,
                    new List<MetadataField> { new MetadataField(OriginalFileNameKey, command.OriginalFileName) }, false);
            }
            return document;
        }

        private void SendThumbnail(IImage image, ImportCommand command, Guid documentId, uint pageOrder)
        {
            _processor.AddImageForProcessing(image, _resizeThumbnailTransform).ContinueWith(thumbnail =>
            {
                if (thumbnail.Result != null)
                {
                    _host.SendImage(thumbnail.Result, ImageTransmittedQuality.Thumbnail, command.BatchName, documentId, pageOrder, command.InstanceId, CloseStream: false);
                    _thumbnailCache.StoreAsync(thumbnail.Result, true);
                }
            });
        }
    }
}

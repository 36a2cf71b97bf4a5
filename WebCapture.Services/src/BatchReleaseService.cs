/*
 * Prepares a capture batch for release and tracks its upload until the batch is finalized.
 * ReleaseBatch marks the batch name as releasing and sets Uploading status. It then creates a
 * batch through the lock service, and ConvertToBatch fills that batch through the dispatch batch
 * service with metadata, document files and page images. The resulting stream is hashed and queued
 * on the upload processor, which reports back through progressCallback; at 100 percent the batch
 * is finalized, cleaned up and the host gets a fresh batch list. The _batchesReleasing list is the
 * shared state: a name enters it when release starts and leaves it on failure, on a reported error
 * or on completion. ConvertBatchToPortableBatch and its helpers build a portable batch file on
 * disk from temporary copies of the same files.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EVVIVO.Logging.Contracts;
using EVVIVO.Portability.Batch;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using MAH.Systems.Binary.Strategies.Hash;
using Newtonsoft.Json;
using WebCapture.Contracts;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;
using DispatchLayer.Contracts.Services;
using DispatchLayer.Contracts.Domain;
using EVVIVO.Portability.Contracts;
using Batch.MAH.Domain.Services;
using WebCapture.Security;
using Batch.MAH.Domain.Projections;

namespace WebCapture.Services
{
    public class BatchReleaseService : IBatchReleaseService
    {
        private readonly IWebCaptureConfiguration _webCaptureConfiguration;
        private readonly IHostCommunication _host;

        private readonly ILogger _logger;

        private readonly IBatchProcessor _batchProcessor;

        /// <summary>
        /// Names of batches currently between the start of ReleaseBatch and the end of their
        /// upload; BatchReleasing and GetUploadProgress read it, and a name added twice stays
        /// listed until removed twice.
        /// </summary>
        private List<string> _batchesReleasing = new List<string>();

        private readonly IImageStore _store;

        private readonly IDocumentFileCache _documentFileCache;

        private readonly IThumbnailCache _thumbnailCache;

        private readonly IPreviewCache _previewCache;

        /// <summary>
        /// Takes the QueuedUpload built in ReleaseBatch and reports progress through the
        /// progressCallback delegate passed in it.
        /// </summary>
        private IBatchUploadProcessor _batchUploadProcessor;

        private IDispatchLayerStreamService _StreamService;

        private readonly IDispatchLayerAuditService _AuditService;

        private IDispatchLayerContainerService _ContainerService;

        private IDispatchLayerLockService _LockService;

        private IDispatchLayerBatchService _BatchService;

        /// <summary>
        /// Created once in the constructor and used to hash each built batch stream before it is
        /// queued.
        /// </summary>
        private XXHashBinaryStrategy _Hasher;

        /// <summary>
        /// Set to null in the constructor and passed unchanged to every document and page file add
        /// call.
        /// </summary>
        private readonly string _connectionStringName;

        public BatchReleaseService(
            IWebCaptureConfiguration webCaptureConfiguration,
            IHostCommunication host,
            ILogger logger,
            IBatchProcessor batchProcessor,
            IImageStore store,
            IDocumentFileCache documentFileCache,
            IThumbnailCache thumbnailCache,
            IPreviewCache previewCache,
            IBatchUploadProcessor batchUploadProcessor,
            IDispatchLayerContainerService containerService,
            IDispatchLayerLockService lockService,
            IDispatchLayerBatchService batchService,
            IDispatchLayerStreamService streamService,
            IDispatchLayerAuditService auditService)
        {
            _webCaptureConfiguration = webCaptureConfiguration;
            _host = host;
            _logger = logger;
            _batchProcessor = batchProcessor;
            _store = store;
            _documentFileCache = documentFileCache;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
            _batchUploadProcessor = batchUploadProcessor;
            _ContainerService = containerService;
            _LockService = lockService;
            _BatchService = batchService;
            _StreamService = streamService;
            _AuditService = auditService;
            _Hasher = new XXHashBinaryStrategy();
            _connectionStringName = null;
        }

        public async Task<bool> ReleaseBatch(WebCapture.Contracts.Structure.Batch batch, Guid instanceId, ReleaseTarget releaseTarget, string mtomServiceUrl, string appsURI = "", string appsKLPBUploadToken = "", string bindingInformation = "", string username = "", string userToken = "", string processName = "")
        {
            try
            {
                // Added before any other step, so BatchReleasing already reports true while the
                // batch is still being built.
                _batchesReleasing.Add(batch.BatchName);

                // Status starts as Uploading with 0 percent, and the host is sent the batch as
                // re-read from the processor, so it sees the updated status.
                _batchProcessor.UpdateStatusInformation(batch.BatchName, BatchStatus.Uploading, JsonConvert.SerializeObject(new BatchStatusUploadInformation { UploadProgress = 0 }));
                _host.SendEvent(new BatchStatusChangedEvent { Batch = _batchProcessor.GetBatch(batch.BatchName) }, instanceId);

                // Target path is the PortableBatches folder under the base storage directory
                // (created if missing) plus a new GUID and the .klpb extension, so each call gets
                // a distinct file name.
                var batchFilePath = string.Format("{0}\\{1}.klpb", GetDefaultPortableBatchDirectory(), Guid.NewGuid().ToString());

                // The batch id is derived from the batch name together with the user token rather
                // than generated at random.
                var batchId = BatchUtility.GenerateGuidFromString(batch.BatchName, userToken);

                // The token returned here identifies the batch in every later batch, container and
                // upload call.
                var batchToken = await _LockService.CreateBatch(batchId, batch.BatchName);

                var batchStream = await ConvertToBatch(batch, batchToken, batchFilePath, releaseTarget, processName, username, userToken);

                // A null stream ends the release with Error status, removes the name from the
                // releasing list and notifies the host, returning false.
                if (batchStream == null)
                {
                    _batchProcessor.UpdateStatusInformation(batch.BatchName, BatchStatus.Error,
                        JsonConvert.SerializeObject(new BatchStatusErrorInformation { Exception = "Batch stream could not be created." }));
                    _batchesReleasing.Remove(batch.BatchName);
                    _host.SendEvent(new BatchStatusChangedEvent { Batch = _batchProcessor.GetBatch(batch.BatchName) }, instanceId);
                    return false;
                }

                // The hash is computed over the same stream that is handed to the upload queue,
                // and both travel together in the QueuedUpload.
                var hash = _Hasher.ComputeHash(batchStream);

                // Returns true once the upload is queued, not when it finishes; the outcome
                // arrives later through progressCallback.
                _batchUploadProcessor.Enqueue(new QueuedUpload(mtomServiceUrl, bindingInformation, batchFilePath, appsURI, appsKLPBUploadToken, batch.BatchName, progressCallback, 
                    batchStream, hash, batchId, instanceId, batchToken, releaseTarget));

                return true;
            }
            catch (Exception e)
            {
                _logger.Error("An exception occurred while preparing batch with name '" + batch.BatchName + "' for release. Exception: " + e.ToString());
                _batchesReleasing.Remove(batch.BatchName);
                return false;
            }
        }

        public void StopBatch(string batchName, string mtomServiceUrl, string bindingInformation = "")
        {
            // Delegates by batch name only; the URL and binding arguments are not passed on.
            _batchUploadProcessor.StopBatch(batchName);
        }

        public bool BatchReleasing(string batchName)
        {
            return _batchesReleasing.Contains(batchName);
        }

        public List<IUploadProgress> GetUploadProgress()
        {
            // ToList copies the releasing list before projecting, and each percentage is parsed
            // from the batch's status JSON. A missing batch or null status information is parsed
            // as "{}", and a null result falls back to 0.
            return _batchesReleasing.ToList().Select(batchName => (IUploadProgress)new UploadProgress
            {
                BatchName = batchName,
                PercentComplete = JsonConvert.DeserializeObject<BatchStatusUploadInformation>(_batchProcessor.GetBatch(batchName)?.StatusInformation ?? "{}")?.UploadProgress ?? 0
            }).ToList();
        }

        /// <summary>
        /// Fills the batch identified by batchToken in order: batch metadata, then per document its
        /// metadata, original files and pages, then returns the container's stream. Every call is
        /// awaited in sequence, so items are added in document and page order.
        /// </summary>
        private async Task<Stream> ConvertToBatch(WebCapture.Contracts.Structure.Batch batch, BatchToken batchToken, string batchFilePath, ReleaseTarget releaseTarget, string processName = "", string username = "", string userToken = "")
        {
            // Guards against a null or empty document list; in that case no document work runs and
            // DocumentCount is written as "0".
            var hasDocuments = batch.Documents != null && batch.Documents.Count > 0;

            // Add Batch Metadata
            var batchMetadata = new List<BatchMetadataParameterValue>();

            foreach (var m in batch.Metadata)
            {
                batchMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "Index",
                    Key = m.InternalName,
                    Value = m.Value
                });
            }

            batchMetadata.Add(new BatchMetadataParameterValue
            {
                Bucket = "General",
                Key = "DocTypeId",
                Value = batch.ContentTypeId
            });

            // The process name goes under ProcessName when the target is Process, and under
            // WorkflowId for any other target.
            if (releaseTarget == ReleaseTarget.Process)
            {
                batchMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "General",
                    Key = "ProcessName",
                    Value = processName
                });
            }
            else
            {
                batchMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "General",
                    Key = "WorkflowId",
                    Value = processName
                });
            }

            batchMetadata.Add(new BatchMetadataParameterValue
            {
                Bucket = "General",
                Key = "ScanUserToken",
                Value = userToken
            });

            batchMetadata.Add(new BatchMetadataParameterValue
            {
                Bucket = "General",
                Key = "BatchSourceName",
                Value = "webcapture"
            });

            batchMetadata.Add(new BatchMetadataParameterValue
            {
                Bucket = "General",
                Key = "BatchCreatedDate",
                Value = batch.CreationDate
            });

            batchMetadata.Add(new BatchMetadataParameterValue
            {
                Bucket = "General",
                Key = "ScanUser",
                Value = username
            });

            batchMetadata.Add(new BatchMetadataParameterValue
            {
                Bucket = "General",
                Key = "IndexUser",
                Value = username
            });

            batchMetadata.Add(new BatchMetadataParameterValue
            {
                Bucket = "General",
                Key = "DocumentCount",
                Value = (hasDocuments ? batch.Documents.Count : 0).ToString()
            });

            // ScanProfileName is written only when the batch has a profile; otherwise the key is
            // absent.
            if (batch.Profile != null)
            {
                batchMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "General",
                    Key = "ScanProfileName",
                    Value = batch.Profile.Name
                });
            }
            // All batch-level metadata is sent in a single upsert before any document is added.
            await _BatchService.UpsertBatchMetadata(batchToken, batchMetadata);

            // Add Document, Document Metadata, DocumentFile, PageImage, and PageImage Metadata
            if (hasDocuments)
            foreach(var document in batch.Documents)
            {
                // The document must be added under its id first, because the metadata, file and
                // page calls that follow refer to that id.
                await _BatchService.AddDocument(batchToken, document.DocumentId);

                var documentMetadata = new List<BatchMetadataParameterValue>();

                foreach (var m in document.Metadata)
                {
                    documentMetadata.Add(new BatchMetadataParameterValue
                    {
                        Bucket = "Index",
                        Key = m.InternalName,
                        Value = m.Value
                    });
                }
                // Yields an empty string when no OriginalFileName field exists, so the extension
                // below is also empty; for "scan.pdf" the extension is ".pdf".
                var originalFileName = GetOriginalFileName(document.Metadata);
                documentMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "General",
                    Key = "DocTypeId",
                    Value = document.ContentTypeId
                });

                documentMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "General",
                    Key = "OriginalFileName",
                    Value = originalFileName
                });

                documentMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "General",
                    Key = "OriginalFileExtension",
                    Value = Path.GetExtension(originalFileName)
                });

                // PageCount goes to the Index bucket, unlike the other generated document keys,
                // which go to General.
                documentMetadata.Add(new BatchMetadataParameterValue
                {
                    Bucket = "Index",
                    Key = "PageCount",
                    Value = document.Pages.Count.ToString()
                });

                // This upsert is the document's first metadata; page image metadata may be
                // upserted onto the document again at the end of the page loop.
                await _BatchService.UpsertDocumentMetadata(batchToken, document.DocumentId, documentMetadata);

                Stream documentStream;

                // Add Document Files to Portable Batch
                if (document.DocumentFileIds != null && document.DocumentFileIds.Count > 0)
                {
                    // Each original file is taken from the document file cache, its stream
                    // rewound, made available to the batch and attached as an Original document
                    // file.
                    foreach (var documentFileId in document.DocumentFileIds)
                    {
                        var defaultDocumentFileDirectory = GetDefaultDocumentFileDirectory();

                        var documentFile = _documentFileCache.Retrieve(documentFileId);

                        string documentFilePath = Path.Combine(defaultDocumentFileDirectory, documentFileId + documentFile.FileType);

                        documentStream = documentFile.DocumentStream;

                        try
                        {
                            // Rewinding ensures the whole file is passed even if the cached stream
                            // was read before.
                            documentStream.Position = 0;

                            var streamToken = await _BatchService.MakeStreamAvailableToBatch(batchToken, documentStream);

                            await _BatchService.AddDocumentFile_ByStream(batchToken, streamToken.StreamId, document.DocumentId, documentFileId, Batch.MAH.Domain.Projections.DocumentFileType.Original, null, null, _connectionStringName);
                        }
                        finally
                        {
                            // The cached stream is disposed whether or not the add calls succeed.
                            if (documentStream != null) { documentStream.Dispose(); }
                        }
                    }
                }


                // Add PageImages to Portable Batch
                if (document.Pages != null & document.Pages.Count > 0)
                {
                    // Collects the metadata read from each page image, keyed by page image id, so
                    // it can be compared across pages after the loop; a repeated page id would
                    // make Add throw.
                    var pagesMetadata = new Dictionary<Guid, List<MetadataField>>();

                    foreach (var page in document.Pages)
                    {
                        await _BatchService.AddPage(batchToken, document.DocumentId, page.PageImageId);

                        string pagePath = Path.Combine(GetDefaultPageImageDirectory(), page.PageImageId + _webCaptureConfiguration.CaptureFilenameExtension);
                        // Page images come from the image store, not the document file cache.
                        documentStream = _store.Retrieve(page.PageImageId).GetStream();

                        try
                        {
                            // capture the metadata on the page image while we are here making global calls
                            using (var image = System.Drawing.Image.FromStream(documentStream, false, false))
                            {
                                // The image is loaded without embedded color management or data
                                // validation, only to read its properties into metadata fields.
                                pagesMetadata.Add(page.PageImageId, MetadataUtility.BuildPageImageMetadata(image));
                            }

                            // Loading the image advances the stream, so it is rewound before the
                            // full content is handed to the batch.
                            documentStream.Position = 0;

                            var streamToken = await _BatchService.MakeStreamAvailableToBatch(batchToken, documentStream);

                            await _BatchService.AddPageFile_ByStream(batchToken, document.DocumentId, page.PageImageId, streamToken.StreamId, Guid.NewGuid(), 1, Batch.MAH.Domain.Projections.PageFileType.Original, null, null, _connectionStringName);

                        }
                        finally
                        {
                            // The image store stream is disposed even when the load or add calls
                            // fail.
                            if (documentStream != null) documentStream.Dispose();
                        }

                        // Page metadata holds the System single page flag followed by the fields
                        // read from the image.
                        await _BatchService.UpsertPageMetadata(batchToken, document.DocumentId, page.PageImageId, BuildUpsertMetadata(pagesMetadata[page.PageImageId], true));


                    }
                    // if any differ, just offset the localized, if all are the same, promote upwards
                    var pagesMetadataFields = pagesMetadata.Values.ToList();
                    // With one page, or with every page's field list equal in order and values to
                    // the first, the first page's fields are also written to the document, without
                    // the System flag. For three pages with identical fields the fields are
                    // promoted; if the second page differs, they stay on the pages only.
                    if (pagesMetadataFields.Count == 1 || pagesMetadataFields.Skip(1).All(m => m.SequenceEqual(pagesMetadataFields[0])))
                    {
                        await _BatchService.UpsertDocumentMetadata(batchToken, document.DocumentId, BuildUpsertMetadata(pagesMetadataFields.First()));
                    }
                    

                }
            }

            // The container for the batch token is fetched and opened as a stream, which
            // ReleaseBatch then hashes and queues.
            var container = await _ContainerService.GetBatchStream(batchToken);
            return await _StreamService.GetStream(container);

        }

        /// <summary>
        /// Converts metadata fields into Index bucket entries, with the System CS5IsSinglePageTiff
        /// flag first when isPage is true; two fields for a page give three entries.
        /// </summary>
        private List<BatchMetadataParameterValue> BuildUpsertMetadata(List<MetadataField> metadata, bool isPage = false)
        {
            var results = new List<BatchMetadataParameterValue>();

            if (isPage)
            {
                results.Add(new BatchMetadataParameterValue
                {
                    Bucket = "System",
                    Key = "CS5IsSinglePageTiff",
                    Value = "true"
                });
            }

            foreach (var m in metadata)
            {
                results.Add(new BatchMetadataParameterValue
                {
                    Bucket = "Index",
                    Key = m.InternalName,
                    Value = m.Value
                });
            }
            return results;
        }

        /// <summary>
        /// Builds a portable batch file at batchFilePath by copying each document file and page
        /// image to a temporary file, adding those paths to the batch and saving it. Page metadata
        /// carries only the single page flag; no image metadata is read here.
        /// </summary>
        private PortableBatch ConvertBatchToPortableBatch(WebCapture.Contracts.Structure.Batch batch, string batchFilePath, ReleaseTarget releaseTarget, string processName = "", string username = "", string userToken = "")
        {
            var hasDocuments = batch.Documents != null && batch.Documents.Count > 0;

            var temporaryFiles = new List<string>();
            var temporaryPageFiles = new List<string>();

            var portableBatch = new PortableBatch(batchFilePath);

            portableBatch.Name = batch.BatchName;

             AddBatchMetadata(portableBatch, batch.ContentTypeId, hasDocuments ? batch.Documents.Count : 0, processName, 
                 releaseTarget, batch.CreationDate, username, userToken, batch.Metadata);

            if (hasDocuments)
            {
                foreach (var document in batch.Documents)
                {
                    // Documents.Add and Pages.Add create the portable entries that metadata and
                    // files are attached to.
                    var portableDocument = portableBatch.Documents.Add();

                    AddDocumentMetadata(portableDocument, document.ContentTypeId, document.Pages.Count, document.Metadata);

                    // Add Document Files to Portable Batch
                    if (document.DocumentFileIds != null && document.DocumentFileIds.Count > 0)
                    {
                        foreach (var documentFileId in document.DocumentFileIds)
                        {
                            var temporaryDocumentFile = GetTemporaryDocumentFile(documentFileId);

                            temporaryFiles.Add(temporaryDocumentFile);
                            portableDocument.Files.Add(temporaryDocumentFile, EVVIVO.Portability.Contracts.DocumentFileType.Original);
                        }
                    }

                    // Add PageImages to Portable Batch
                    if (document.Pages != null & document.Pages.Count > 0)
                    {
                        foreach (var page in document.Pages)
                        {
                            var portablePage = portableDocument.Pages.Add();
                            var temporaryPageImageFile = GetTemporaryPageImageFile(page);

                            temporaryPageFiles.Add(temporaryPageImageFile);
                            portablePage.Files.Add(temporaryPageImageFile, EVVIVO.Portability.Contracts.PageFileType.Original);

                            portablePage.Metadata.Add("System", new Dictionary<string, string>
                            {
                                { "CS5IsSinglePageTiff", "true" }
                            });
                        }
                    }
                }
            }
            
            // Temporary files are deleted only after Save and Dispose, so they still exist while
            // the batch is saved; the returned object is already disposed.
            portableBatch.Save();
            portableBatch.Dispose();

            temporaryFiles.AddRange(temporaryPageFiles);

            CleanUpTemporaryFiles(temporaryFiles);

            return portableBatch;
        }

        private string GetDefaultPortableBatchDirectory()
        {
            const string portableBatchesFolderName = "PortableBatches";

            // The folder is created on first use under the configured base storage directory.
            var portableBatchDirectory = Path.Combine(_webCaptureConfiguration.BaseStorageDirectory, portableBatchesFolderName);

            if (!Directory.Exists(portableBatchDirectory))
            {
                Directory.CreateDirectory(portableBatchDirectory);
            }

            return portableBatchDirectory;
        }

        private string GetDefaultDocumentFileDirectory()
        {
            const string documentFilesFolderName = "DocumentFiles";

            // Nested under the PortableBatches folder, which is created first if needed.
            var documentFilesDirectory = Path.Combine(GetDefaultPortableBatchDirectory(), documentFilesFolderName);

            if (!Directory.Exists(documentFilesDirectory))
            {
                Directory.CreateDirectory(documentFilesDirectory);
            }

            return documentFilesDirectory;
        }

        private string GetDefaultPageImageDirectory()
        {
            const string pageImagesFolderName = "PageImages";

            // Nested under the PortableBatches folder like the document files folder.
            var pageImagesDirectory = Path.Combine(GetDefaultPortableBatchDirectory(), pageImagesFolderName);

            if (!Directory.Exists(pageImagesDirectory))
            {
                Directory.CreateDirectory(pageImagesDirectory);
            }

            return pageImagesDirectory;
        }

        /// <summary>
        /// Copies the cached file to DocumentFiles as its id plus the cached file type, and returns
        /// that path for later deletion.
        /// </summary>
        private string GetTemporaryDocumentFile(Guid documentFileId)
        {
            var defaultDocumentFileDirectory = GetDefaultDocumentFileDirectory();

            var documentFile = _documentFileCache.Retrieve(documentFileId);

            string documentFilePath = Path.Combine(defaultDocumentFileDirectory, documentFileId + documentFile.FileType);

            // Both the cached stream and the file stream are disposed once the copy ends.
            using (var documentStream = documentFile.DocumentStream)
            {
                using (var fileStream = File.OpenWrite(documentFilePath))
                {
                    documentStream.CopyTo(fileStream);
                }
            }

            return documentFilePath;
        }

        private string GetTemporaryPageImageFile(PageImage page)
        {
            // The file name is the page image id plus the configured capture extension.
            string pagePath = Path.Combine(GetDefaultPageImageDirectory(), page.PageImageId + _webCaptureConfiguration.CaptureFilenameExtension);

            using (var documentStream = _store.Retrieve(page.PageImageId).GetStream())
            {
                using (var fileStream = File.OpenWrite(pagePath))
                {
                    documentStream.CopyTo(fileStream);
                }

                return pagePath;
            }
        }

        /// <summary>
        /// Accepts null or empty lists, and paths that no longer exist are skipped rather than
        /// failing.
        /// </summary>
        private void CleanUpTemporaryFiles(List<string> temporaryFiles)
        {
            if (temporaryFiles != null && temporaryFiles.Count > 0)
            {
                foreach (var temporaryFile in temporaryFiles)
                {
                    if (File.Exists(temporaryFile))
                    {
                        File.Delete(temporaryFile);
                    }
                }
            }
        }

        private string GetOriginalFileName(List<MetadataField> metadata)
        {
            // Matches the internal name exactly and takes the first field's value when several
            // match.
            var originalFileName = metadata.Where(m => m.InternalName == "OriginalFileName");
            if (!originalFileName.Any()) return "";
            return originalFileName.First().Value;
        }

        /// <summary>
        /// Writes the same batch keys as ConvertToBatch, but BatchCreatedDate, ScanUser, IndexUser
        /// and DocumentCount go to the Index bucket here, and no ScanProfileName is written.
        /// </summary>
        private void AddBatchMetadata(PortableBatch portableBatch, string contentTypeId, int documentCount, string processName, ReleaseTarget releaseTarget, string creationDate, string username, string userToken, List<MetadataField> metadata)
        {
            if (metadata != null && metadata.Count > 0)
            {
                foreach (var m in metadata)
                {
                    portableBatch.SetMetadata("Index", m.InternalName, m.Value);
                }
            }

            portableBatch.SetMetadata("General", "DocTypeId", contentTypeId);

            if (releaseTarget == ReleaseTarget.Process)
            {
                portableBatch.SetMetadata("General", "ProcessName", processName);
            }
            else
            {
                portableBatch.SetMetadata("General", "WorkflowId", processName);
            }

            portableBatch.SetMetadata("General", "ScanUserToken", userToken);
            portableBatch.SetMetadata("General", "BatchSourceName", "webcapture");
            portableBatch.SetMetadata("Index", "BatchCreatedDate", creationDate);
            portableBatch.SetMetadata("Index", "ScanUser", username);
            portableBatch.SetMetadata("Index", "IndexUser", username);
            portableBatch.SetMetadata("Index", "DocumentCount", documentCount.ToString());
        }

        /// <summary>
        /// Writes the same document keys as ConvertToBatch through SetMetadata, with supplied
        /// fields in Index and generated ones in General, except PageCount.
        /// </summary>
        private void AddDocumentMetadata(IDocument portableDocument, string contentTypeId, int pageCount, List<MetadataField> metadata)
        {
            if (metadata != null && metadata.Count > 0)
            {
                foreach (var m in metadata)
                {
                    portableDocument.SetMetadata("Index", m.InternalName, m.Value);
                }
            }

            var originalFileName = GetOriginalFileName(metadata);

            portableDocument.SetMetadata("General", "DocTypeId", contentTypeId);

            portableDocument.SetMetadata("General", "OriginalFileName", originalFileName);

            portableDocument.SetMetadata("General", "OriginalFileExtension", Path.GetExtension(originalFileName));

            portableDocument.SetMetadata("Index", "PageCount", pageCount.ToString());
        }

        /// <summary>
        /// Called by the upload processor with each progress report. Below 100 percent, a non-blank
        /// error sets Error status and drops the name from the releasing list; otherwise the
        /// percent is stored as Uploading progress, and either way the host is notified. At exactly
        /// 100 the batch is finalized instead.
        /// </summary>
        private void progressCallback(IUploadProgress uploadProgress)
        {
            if (uploadProgress.PercentComplete != 100)
            {
                if (!string.IsNullOrWhiteSpace(uploadProgress.Error))
                {
                    _batchProcessor.UpdateStatusInformation(
                        uploadProgress.BatchName,
                        BatchStatus.Error,
                        JsonConvert.SerializeObject(
                            new BatchStatusErrorInformation
                            {
                                Exception = uploadProgress.Error
                            }
                        )
                    );

                    _batchesReleasing.Remove(uploadProgress.BatchName);
                }
                else
                {
                    // A report of 42 percent stores {UploadProgress: 42}, which GetUploadProgress
                    // later reads back.
                    _batchProcessor.UpdateStatusInformation(uploadProgress.BatchName, BatchStatus.Uploading,
                        JsonConvert.SerializeObject(new BatchStatusUploadInformation { UploadProgress = uploadProgress.PercentComplete }));
                }

                _host.SendEvent(new BatchStatusChangedEvent { Batch = _batchProcessor.GetBatch(uploadProgress.BatchName) }, uploadProgress.InstanceId);

                return;
            }

            // Finalization runs before the name is removed, and the full batch list is sent
            // afterwards so the host refreshes its view.
            FinalizeBatch(uploadProgress.BatchName, uploadProgress.InstanceId, uploadProgress.BatchToken);
            _batchesReleasing.Remove(uploadProgress.BatchName);

            var batches = _batchProcessor.GetAllBatches();
            _host.SendEvent(new GetAllBatchesEvent { Batches = batches }, uploadProgress.InstanceId);
        }

        /// <summary>
        /// Reports release statistics to the host and hands the batch to CleanupService along with
        /// the processor, store and caches; a batch no longer found does nothing.
        /// </summary>
        private void FinalizeBatch(string batchName, Guid instanceId, BatchToken batchToken)
        {
            var releasedBatch = _batchProcessor.GetBatch(batchName);

            if (releasedBatch != null)
            {
                // A null document list counts as empty: zero documents, zero pages, and
                // BatchIndexed true.
                var documents = releasedBatch.Documents ?? new List<WebCapture.Contracts.Structure.Document>();
                // For documents with 2 and 3 pages the event carries 2 documents, 5 pages and [2,
                // 3]; BatchIndexed is true only when every document has a non-blank content type
                // id.
                _host.SendEvent(new BatchReleasedEvent
                {
                    BatchName = releasedBatch.BatchName,
                    DocumentsPerBatch = documents.Count,
                    PagesPerBatch = documents.Sum(d => d.Pages.Count),
                    PagesPerDocument = documents.Select(d => d.Pages.Count).ToArray(),
                    BatchIndexed = !documents.Any(d => string.IsNullOrWhiteSpace(d.ContentTypeId))
                }, instanceId);

                CleanupService.CleanupBatch(releasedBatch, _batchProcessor, _store, _documentFileCache, _thumbnailCache, _previewCache);
            }
        }
    }
}

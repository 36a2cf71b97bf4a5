/*
 * Exports a stored document as a PDF file under the configured export location and reports the
 * outcome to the host. HandleCommandAsync looks up the document in its batch, opens one stream per
 * page image, and hands those streams to the file exporter together with a callback that writes
 * the exporter's output to the target path. The outcome is reported twice: as a host event
 * addressed to the command's instance, and as the boolean of the returned task, which is already
 * complete when it is returned.
 */
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts;
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using EVVIVO.Logging.Contracts;
using WebCapture.Contracts.Config;

namespace WebCapture.Services.Handlers
{
    public class ExportDocumentTypedCommandHandler : TypedCommandHandlerBase<ExportDocumentCommand>
    {
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.ExportDocumentCommand;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _store;
        private readonly IDocumentFileCache _documentFileCache;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        private readonly IHostCommunication _host;
        private readonly IWebCaptureConfiguration _cfg;
        private readonly IFileExporter _fileExporter;
        private readonly ILogger _logger;

        public ExportDocumentTypedCommandHandler(IBatchProcessor batchProcessor, IImageStore store, 
            IDocumentFileCache documentFileCache, IThumbnailCache thumbnailCache, IPreviewCache previewCache,
            IHostCommunication host, IWebCaptureConfiguration cfg, IFileExporter fileExporter, ILogger logger)
        {
            _batchProcessor = batchProcessor;
            _store = store;
            _documentFileCache = documentFileCache;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
            _host = host;
            _cfg = cfg;
            _logger = logger;
            _fileExporter = fileExporter;
        }

        /// <summary>
        /// Returns the same queue name as OpenExportedDocumentTypedCommandHandler, so both commands
        /// are grouped under one execution queue.
        /// </summary>
        public override string GetExecutionQueueName(ExportDocumentCommand command)
        {
            return "EXPORT";
        }

        public override Task<bool> HandleCommandAsync(ExportDocumentCommand command)
        {
            // The work runs synchronously, and the completion source only carries the boolean
            // outcome, so the returned task is finished on every path.
            TaskCompletionSource<bool> resultTcs = new TaskCompletionSource<bool>();

            var document = _batchProcessor.GetDocument(command.BatchName, command.DocumentId);
            if (document == null)
            {
                _logger.Error("Failed to retrieve document for export.");
                // A missing document still produces a failure event for the requesting instance,
                // which the open handler does not send.
                _host.SendEvent(new DocumentExportFailedEvent(), command.InstanceId);
                resultTcs.SetResult(false);
            }
            else
            {
                try
                {
                    // build a list of streams
                    List<Stream> imageStreams = new List<Stream>();
                    // Streams are collected in the order of document.Pages; if retrieving any page
                    // image throws, the catch below reports the whole export as failed.
                    foreach (var page in document.Pages)
                    {
                        var image = _store.Retrieve(page.PageImageId);
                        imageStreams.Add(image.GetStream());
                    }

                    // The file name is the document id plus .pdf, so every export of the same
                    // document targets the same path, and File.Create overwrites an earlier file
                    // there.
                    string location = ExportUtility.BuildDocumentPath(_cfg, $"{document.DocumentId}.pdf");

                    _fileExporter.Begin(image =>
                    {
                        // CreateDirectory does nothing when the folder already exists, so this
                        // step is repeatable.
                        Directory.CreateDirectory(Path.GetDirectoryName(location));
                        using (FileStream fileStream = File.Create(location))
                        {
                            using (Stream imageStream = image.GetStream())
                            {
                                imageStream.CopyTo(fileStream);
                            }
                        }
                    }, imageStreams);

                    // FileName holds only the name, not the full path; for document id 42 it is
                    // 42.pdf.
                    _host.SendEvent(new DocumentExportedEvent() { BatchName = command.BatchName, DocumentId = document.DocumentId, FileName = Path.GetFileName(location) }, command.InstanceId);
                    resultTcs.SetResult(true);
                }
                catch (Exception e)
                {
                    _logger.Error("Failed to export document.", e);
                    _host.SendEvent(new DocumentExportFailedEvent(), command.InstanceId);
                    resultTcs.SetResult(false);
                }
            }

            return resultTcs.Task;
        }
    }
}

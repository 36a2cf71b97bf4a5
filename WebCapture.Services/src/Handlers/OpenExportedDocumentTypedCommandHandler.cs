/*
 * Opens an exported document, or the export folder, on the local machine when the host asks for
 * it. HandleCommandAsync looks up the document, then either starts the exported PDF directly or,
 * when no such file exists, creates the export folder and opens it in Windows Explorer. The
 * returned task is already complete when it is returned: it holds false when the document is
 * missing or starting a process throws, and true otherwise.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using WebCapture.Contracts;
using WebCapture.Contracts.Config;
using Document = WebCapture.Contracts.Structure.Document;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class OpenExportedDocumentTypedCommandHandler : TypedCommandHandlerBase<OpenExportedDocumentCommand>
    {
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.OpenExportedDocumentCommand;
        private readonly IBatchProcessor _batchProcessor;
        private readonly IImageStore _store;
        private readonly IDocumentFileCache _documentFileCache;
        private readonly IThumbnailCache _thumbnailCache;
        private readonly IPreviewCache _previewCache;
        private readonly IHostCommunication _host;
        private readonly IWebCaptureConfiguration _cfg;
        private readonly ILogger _logger;

        public OpenExportedDocumentTypedCommandHandler(IBatchProcessor batchProcessor, IImageStore store,
            IDocumentFileCache documentFileCache, IThumbnailCache thumbnailCache, IPreviewCache previewCache,
            IHostCommunication host, IWebCaptureConfiguration cfg, ILogger logger)
        {
            _batchProcessor = batchProcessor;
            _store = store;
            _documentFileCache = documentFileCache;
            _thumbnailCache = thumbnailCache;
            _previewCache = previewCache;
            _host = host;
            _cfg = cfg;
            _logger = logger;
        }

        /// <summary>
        /// Shares the "EXPORT" queue name with the export handler, so opening is grouped on the
        /// same queue as exporting.
        /// </summary>
        public override string GetExecutionQueueName(OpenExportedDocumentCommand command)
        {
            return "EXPORT";
        }

        public override Task<bool> HandleCommandAsync(OpenExportedDocumentCommand command)
        {
            TaskCompletionSource<bool> resultTcs = new TaskCompletionSource<bool>();

            var document = _batchProcessor.GetDocument(command.BatchName, command.DocumentId);
            if (document == null)
            {
                // No failure event goes to the host on this path; only the false result reports
                // the failure.
                _logger.Error("Failed to retrieve document for export.");
                resultTcs.SetResult(false);
            }
            else
            {
                try
                {
                    // When OpenFile is false, the name is empty and the built path is the same one
                    // the else branch treats as the folder; File.Exists is false for a directory,
                    // so that request opens the folder.
                    string location = ExportUtility.BuildDocumentPath(_cfg, command.OpenFile ? $"{document.DocumentId}.pdf" : string.Empty);
                    if (File.Exists(location))
                    {
                        // Starts the exported file by its path rather than through a named
                        // program.
                        Process.Start(location);
                    }
                    else
                    {
                        location = ExportUtility.BuildDocumentPath(_cfg, string.Empty);
                        // The folder is created first so that Explorer has an existing folder to
                        // open, even before any document has been exported.
                        Directory.CreateDirectory(location);
                        Process.Start("explorer.exe", location);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error("Failed to open exported document.", e);
                    resultTcs.SetResult(false);
                }
            }

            // TrySetResult only takes effect when no earlier branch has already set false, so true
            // becomes the outcome only when nothing failed.
            resultTcs.TrySetResult(true);
            return resultTcs.Task;
        }
    }
}

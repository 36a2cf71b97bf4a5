/*
 * Imports image files that the user picks in an open-file dialog and passes their pages to the
 * inherited HandleImport pipeline. HandleCommandAsync allows one open dialog at a time. The dialog
 * callback moves the work to a background task that rejects the whole selection if any extension
 * is blocked, then imports the files one after another. For each file the matching IFileImporter
 * produces images into a blocking collection while a second task consumes them through
 * HandleImport, and the page count it returns is recorded per file. The returned task is handed to
 * ResolveTask on the callback path, or is completed at once with false if a dialog is already
 * open.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Domain;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class ImportFileTypedCommandHandler : ImportBaseTypedCommandHandler<ImportFileCommand>
    {
        private readonly IFileImporter[] _fileImporters;
        private readonly IPresentOpenFileDialog _presentOpenFileDialog;
        /// <summary>
        /// Set while a dialog is open and cleared first thing in its callback; a second command
        /// arriving meanwhile gets false without a new dialog.
        /// </summary>
        private bool _openPromptPending = false;
        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.ImportFileCommand;
        public ImportFileTypedCommandHandler(IWebCaptureConfiguration webCaptureConfiguration, IImageStore imageStore, IDocumentFileCache documentFileCache,
            IThumbnailCache thumbnailCache, IHostCommunication host, IImageTransformationProcessor processor, IBatchProcessor batchProcessor,
            IBarcodeDetector barcodeDetector, IScanProfileProcessor scanProfileProcessor, ILogger logger, IPresentOpenFileDialog presentOpenFileDialog, IFileImporter[] fileImporters) :
            base(webCaptureConfiguration, imageStore, thumbnailCache, host, processor, batchProcessor, barcodeDetector, scanProfileProcessor, logger)
        {
            _fileImporters = fileImporters;
            _presentOpenFileDialog = presentOpenFileDialog;
        }

        private string _fileImportFilter = "";
        /// <summary>
        /// The dialog filter is built from all importers on first read and then cached. The first
        /// segment lists every supported type, e.g. importers supporting ".pdf" and ".tif" give
        /// "All Supported files|*.pdf;*.tif;|" followed by the importers' own filter strings,
        /// sorted and joined with "|".
        /// </summary>
        private string FileImportFilter
        {
            get
            {
                if (_fileImportFilter == "")
                {
                    var allFileTypes = "";
                    var allFileTypeFilters = new List<string>();

                    foreach (var fileImporter in _fileImporters)
                    {
                        foreach (var fileType in fileImporter.SupportedFileTypes)
                        {
                            allFileTypes += "*" + fileType + ";";
                        }

                        foreach (var fileTypeFilter in fileImporter.FileTypeFilters)
                        {
                            allFileTypeFilters.Add(fileTypeFilter);
                        }
                    }

                    allFileTypeFilters = allFileTypeFilters.OrderBy(x => x).ToList();
                    _fileImportFilter = "All Supported files|" + allFileTypes + "|" + string.Join("|", allFileTypeFilters);
                }
                return _fileImportFilter;
            }
        }


        public override string GetExecutionQueueName(ImportFileCommand command)
        {
            return "IMPORT";
        }

        public override Task<bool> HandleCommandAsync(ImportFileCommand command)
        {
            var tcs = new TaskCompletionSource<bool>();

            if (!_openPromptPending)
            {
                _openPromptPending = true;
                // The callback can run after this method has returned, so everything below it
                // reports through tcs.
                _presentOpenFileDialog.PresentOpenFileDialog(FileImportFilter, (List<string> importFilePaths) =>
                {
                    _openPromptPending = false;
                    Task.Factory.StartNew(() =>
                    {
                        _host.SendEvent(new ImportStartedEvent(), command.InstanceId);

                        // The command's separation, population and page removal settings are
                        // applied to the scan profile processor before any file is read.
                        _scanProfileProcessor.UpdateCurrentScanTimeSettings(command.SeparationSettings, command.PopulationSettings, command.PageRemovalSettings);
                        try
                        {
                            foreach (var importFilePath in importFilePaths)
                            {
                                var ext = Path.GetExtension(importFilePath);

                                // Blocked extensions are compared without the dot and in lower
                                // case, e.g. "Scan.PDF" is checked as "pdf". The check covers
                                // every path before any file is imported, and the return leaves
                                // only this background lambda, so one blocked file stops the whole
                                // selection.
                                if (command.BlockedFileExtensions.Contains(ext.Replace(".", "").ToLower()))
                                {
                                    ResolveTask(tcs, false, new ImportExtNotAllowedEvent() { Extension = ext }, command.InstanceId);
                                    return;
                                }
                            }

                            var fileProcessingRecords = new List<FileProcessingRecord>();

                            foreach (var importFilePath in importFilePaths)
                            {
                                if (!string.IsNullOrWhiteSpace(importFilePath))
                                {
                                    var fileName = Path.GetFileName(importFilePath);
                                    // Importers are matched on the dotted lower-case extension,
                                    // e.g. ".pdf", so SupportedFileTypes entries must be in that
                                    // form to match; a file with no matching importer throws and
                                    // fails the whole import.
                                    var fileExtension = Path.GetExtension(importFilePath).ToLower();


                                    var importer = _fileImporters.FirstOrDefault(fi => fi.SupportedFileTypes.Contains(fileExtension));
                                    if (importer != null)
                                    {
                                        int pagesImported;
                                        Task<int> importTask;
                                        using (var stream = File.OpenRead(importFilePath))
                                        {
                                            var imagesToProcess = new BlockingCollection<ImportImage>();
                                            try
                                            {
                                                // Consumer side: runs HandleImport over the
                                                // collection until CompleteAdding is called and the
                                                // queue drains, then disposes the collection.
                                                importTask = Task.Factory.StartNew(() =>
                                                {
                                                    Thread.CurrentThread.Name = "Import Processing Thread";
                                                    // The shared command object carries the current
                                                    // file's name; files are processed in turn because
                                                    // each import is waited on before the next file
                                                    // starts.
                                                    command.OriginalFileName = Path.GetFileName(importFilePath);
                                                    try
                                                    {
                                                        return HandleImport(imagesToProcess.GetConsumingEnumerable(), command);
                                                    }
                                                    finally
                                                    {
                                                        imagesToProcess.Dispose();
                                                    }
                                                });

                                                // Producer side: each image is stored, queued for
                                                // barcode detection when the scan profile needs it,
                                                // and then added with its stored path; the second
                                                // callback ends the collection so the consumer's
                                                // loop can finish.
                                                importer.Begin(i =>
                                                {
                                                    var fileImage = _imageStore.Store(i, false);
                                                    if (_scanProfileProcessor.BarcodingRequired)
                                                    {
                                                        _barcodeDetector.Enqueue(fileImage.FilePath);
                                                    }
                                                    imagesToProcess.Add(new ImportImage(i, fileImage.FilePath));
                                                }, () =>
                                                {
                                                    imagesToProcess.CompleteAdding();
                                                }, stream, fileExtension, command.CompressionSettings);
                                            }
                                            catch (Exception)
                                            {
                                                // If Begin throws, ending the collection lets the
                                                // consumer task finish instead of waiting forever,
                                                // and the rethrow reaches the outer catch, which
                                                // logs and reports an ImportFailedEvent.
                                                imagesToProcess.CompleteAdding();
                                                throw;
                                            }
                                        }

                                        // Blocks this background task until the consumer finishes;
                                        // the file stream was already closed when the using block
                                        // ended.
                                        pagesImported = importTask.Result;
                                        fileProcessingRecords.Add(new FileProcessingRecord
                                        {
                                            LibraryName = importer.ImporterLibraryName,
                                            FileName = fileName,
                                            FileExtension = fileExtension,
                                            ImportedPageCount = pagesImported
                                        });
                                    }
                                    else
                                    {
                                        throw new Exception("No file importers for: " + importFilePath);
                                    }
                                }
                                else
                                {
                                    // An empty or whitespace path also fails the whole import
                                    // through the catch below.
                                    throw new Exception("No file found for: ''");
                                }
                            }


                            var importCompletedMessage = new ImportCompletedEvent()
                            {
                                ImportedDocumentCount = importFilePaths.Count,
                                FileProcessingRecords = fileProcessingRecords
                            };

                            ResolveTask(tcs, true, importCompletedMessage, command.InstanceId);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Unable to import file(s).", ex);
                            ResolveTask(tcs, false, new ImportFailedEvent(), command.InstanceId);
                        }
                    });
                });
            }
            else
            {
                // A dialog is already open, so this command ends with false at once.
                tcs.SetResult(false);
            }

            return tcs.Task;
        }
    }
}

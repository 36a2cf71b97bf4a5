/*
 * Imports a screenshot of a window into a batch. HandleCommandAsync captures the window given by
 * the command's handle into a PNG stream, picks the first file importer that lists .png, and feeds
 * the stream to it. Each image the importer yields is stored and queued on a BlockingCollection. A
 * background task drains that collection through HandleImport, using an ImportCommand built from
 * the command's batch, document, image, instance and user fields. The importer's completion
 * callback, or an exception, closes the collection so the consumer loop ends.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services.Handlers
{
    public class CaptureScreenShotTypedCommandHandler : ImportBaseTypedCommandHandler<CaptureScreenshotCommand>
    {
        private const string fileExtension = ".png";
        private readonly IFileImporter[] fileImporters;
        private readonly IScreenShotService screenShot;

        public override WebCaptureCommand CommandHandled { get; } = WebCaptureCommand.CaptureScreenShotCommand;

        public CaptureScreenShotTypedCommandHandler(
            IWebCaptureConfiguration webCaptureConfiguration,
            IImageStore imageStore,
            IDocumentFileCache documentFileCache,
            IThumbnailCache thumbnailCache,
            IHostCommunication host,
            IImageTransformationProcessor processor,
            IBatchProcessor batchProcessor,
            IBarcodeDetector barcodeDetector,
            IScanProfileProcessor scanProfileProcessor,
            ILogger logger,
            IFileImporter[] fileImporters,
            IScreenShotService screenShot)
            : base(webCaptureConfiguration, imageStore, thumbnailCache, host, processor, batchProcessor, barcodeDetector, scanProfileProcessor, logger)
        {
            this.fileImporters = fileImporters;
            this.screenShot = screenShot;
        }


        public override string GetExecutionQueueName(CaptureScreenshotCommand command)
        {
            return "SCREENSHOT";
        }

        public override Task<bool> HandleCommandAsync(CaptureScreenshotCommand command)
        {
            // The returned task is completed with true here, before capture or import starts, and
            // it does not wait on imageProcessTask.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            tcs.SetResult(true);

            ImportCommand importCommand = new ImportCommand()
            {
                BatchName = command.BatchName,
                DocumentId = command.DocumentId,
                ImageId = command.ImageId,
                InstanceId = command.InstanceId,
                User = command.User
            };

            // The same extension is the key for choosing an importer and the file type passed to
            // Begin.
            var importer = fileImporters.FirstOrDefault(fi => fi.SupportedFileTypes.Contains(fileExtension));
            var windowHandle = new IntPtr(command.HandleInt32);
            using (var bitmap = screenShot.Capture(windowHandle))
            using (var stream = new MemoryStream())
            {
                // The bitmap is saved as PNG to match fileExtension, the type the chosen importer
                // is asked to read.
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                BlockingCollection<ImportImage> imagesToProcess = new BlockingCollection<ImportImage>();

                try
                {
                    // The consumer starts before Begin so images can be handed off while the
                    // importer is still producing; GetConsumingEnumerable blocks until items
                    // arrive or CompleteAdding is called.
                    var imageProcessTask = Task.Factory.StartNew(() =>
              {
                  Thread.CurrentThread.Name = "Import Processing Thread";
                  importCommand.OriginalFileName = "ScreenShot";
                  try
                  {
                      return HandleImport(imagesToProcess.GetConsumingEnumerable(), importCommand);
                  }
                  finally
                  {
                      // The consumer owns the collection and disposes it once its enumeration
                      // ends.
                      imagesToProcess.Dispose();
                  }
              });

                    importer.Begin(i =>
              {
                  var storedImage = _imageStore.Store(i, false);
                  imagesToProcess.Add(new ImportImage(i, storedImage.FilePath));
              },
              () => { imagesToProcess.CompleteAdding(); },
              stream,
              fileExtension,
              command.CompressionSettings);
                }
                catch (Exception)
                {
                    // Without this call the consumer task would keep blocking for items that will
                    // never be added.
                    imagesToProcess.CompleteAdding();
                    throw;
                }
            }

            return tcs.Task;
        }

    }
}

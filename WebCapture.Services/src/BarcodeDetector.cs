/*
 * Runs barcode recognition on page image files in worker processes reached over a named pipe, then
 * picks the barcodes that each configured rule asks for. Enqueue starts recognition for a file
 * path and stores the pending task under that path. GetBarcodeResultsTask later hands that task
 * out once and forgets it, so a caller has to enqueue a path before asking for it.
 * FilterBarcodeResults runs each configuration that applies to the page through a chain of steps:
 * filter by symbology, filter by page region, order by direction, then select one barcode by value
 * pattern or by position.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using EVVIVO.ImageProcessing.Barcode.Contracts;
using EVVIVO.ImageProcessing.IPC.Contracts;
using EVVIVO.IPC.Contracts;
using EVVIVO.IPC.Host;
using EVVIVO.Logging.Contracts;
using System.Threading.Tasks;
using System;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using WebCapture.Contracts;
using WebCapture.Contracts.Services;
using System.Text.RegularExpressions;

namespace WebCapture.Services
{
    public class BarcodeDetector : IBarcodeDetector
    {
        private readonly ILogger _logger;
        private readonly IPCHost _host;
        /// <summary>
        /// Pending recognition tasks keyed by file path. An entry exists from Enqueue until
        /// GetBarcodeResultsTask takes it, and a path has at most one entry at a time.
        /// </summary>
        Dictionary<string, Task<List<BarcodeResult>>> barcodeResultsTasks;

        public BarcodeDetector(ILogger logger, int threadCount = 0)
        {
            barcodeResultsTasks = new Dictionary<string, Task<List<BarcodeResult>>>();
            _logger = logger;

            var workerNamePipeName = "psip";
            var worker = "EVVIVO.ImageProcessing.Worker.dll";
            var ipcMode = IPCMode.NamedPipe;
            // A threadCount of zero or less falls back to the usable core count.
            var numberOfWorkerThreads = threadCount <= 0 ? GetUsableCoreCount() : threadCount;
            // The work, response and progress type arguments here must match the ones passed to
            // AddWork in GetBarcodeResults.
            var config = WorkerConfig.CreateWorkerConfig<ImageProcessingWork, ImageProcessingWorkResponse, ImageProcessingWorkProgress>
                (workerNamePipeName, worker, ipcMode, numberOfWorkerThreads, WorkerBitness.ProcessDefined);
           
            _host = new IPCHost(logger, config);
        }

        /// <summary>
        /// Leaves one core free and never goes below one: eight cores give 7, and a single core
        /// gives 1 - 1 = 0, which is raised to 1.
        /// </summary>
        private static int GetUsableCoreCount() => Math.Max(1, Environment.ProcessorCount - 1);

        // The profile's names of the symbologies that the barcode results name otherwise.
        private static readonly Dictionary<BarcodeType, BarcodeSymbology> SymbologyNames = new Dictionary<BarcodeType, BarcodeSymbology>
        {
            { BarcodeType.Code3of9, BarcodeSymbology.Code39 }, { BarcodeType.UPCA, BarcodeSymbology.UPC },
            { BarcodeType.QRcode, BarcodeSymbology.QR }, { BarcodeType.DataMatrix, BarcodeSymbology.DM }
        };

        /// <summary>
        /// A second Enqueue for a path that is still pending is ignored, so the first task is the
        /// one handed out. After the task has been taken, the same path can be enqueued again.
        /// </summary>
        public void Enqueue(string filePath)
        {
            if(!barcodeResultsTasks.ContainsKey(filePath))
            {
                barcodeResultsTasks.Add(filePath, GetBarcodeResults(filePath));
            }
        }

        public Task<List<BarcodeResult>> GetBarcodeResultsTask(string filePath)
        {
            // A path that was never enqueued, or was already taken, gets an already completed task
            // with an empty list, so callers can always await the result.
            Task<List<BarcodeResult>> barcodeResults = Task.FromResult(new List<BarcodeResult>());
            if (barcodeResultsTasks.ContainsKey(filePath))
            {
                barcodeResults = barcodeResultsTasks[filePath];
                // Removing the entry means only one caller receives the real task; a second call
                // for the same path gets the empty result.
                barcodeResultsTasks.Remove(filePath);
            }
            return barcodeResults;
        }

        private Task<List<BarcodeResult>> GetBarcodeResults(string filePath)
        {
            // Turns the host's callbacks into an awaitable Task, which is completed by either the
            // response callback or the error callback.
            var tcs = new TaskCompletionSource<List<BarcodeResult>>();
            _host.AddWork<ImageProcessingWork, ImageProcessingWorkResponse, ImageProcessingWorkProgress>(new ImageProcessingWork(filePath),
                (workResponse) =>
                {
                    // TrySetResult does not throw if the task has already been completed by the
                    // error callback.
                    tcs.TrySetResult(workResponse.BarcodeResultList);
                }, (exception) =>
                {
                  _logger.Error("SQLITE Issue, getting batches ", exception);
                    // The task completes with an empty list instead of faulting, so awaiting code
                    // never sees the exception. A response from the requeued work then has no
                    // effect, because the task is already completed.
                    tcs.TrySetResult(new List<BarcodeResult>());
                    return WorkerErrorActions.RequeueAndRespawn;
                }, (progress) =>
                {
                }, 0.5);
            return tcs.Task;
        }

        public List<DetectedBarcode> FilterBarcodeResults(List<BarcodeResult> barcodeResults, string filePath, 
            BarcodeDetectionConfigurations barcodeDetectionConfigurations, int pageToRunBarcodingOn)
        {
            var detectedBarcodes = new List<DetectedBarcode>();

            // With no results or no configurations, the method returns an empty list without
            // opening the image file.
            if (barcodeResults != null && barcodeResults.Count > 0 && barcodeDetectionConfigurations != null 
              && barcodeDetectionConfigurations.Configurations != null && barcodeDetectionConfigurations.Configurations.Count > 0)
            {
                // The image size is read once per call and shared by every configuration's region
                // filter.
                var imageDimensions = GetImageDimensions(filePath);
                foreach (var config in barcodeDetectionConfigurations.Configurations)
                {
                    // PageNumber 0 applies the rule to every page; any other value applies it only
                    // when it equals pageToRunBarcodingOn.
                    if (config.PageNumber == 0 || config.PageNumber == pageToRunBarcodingOn)
                    {
                        var filteredBarcodeResultsByType = config.Type == BarcodeType.All ? barcodeResults :
                          FilterBarcodeResultsByBarcodeType(barcodeResults, config);
                        var filteredBarcodeResultsByLocation = FilterBarcodeResultsByLocationType(filteredBarcodeResultsByType, config,
                            imageDimensions);
                        var orderedBarcodes = OrderBarcodeResultsByDirection(filteredBarcodeResultsByLocation, config.Direction);
                        // A non-blank Value selects by pattern match; otherwise OrderNumber
                        // selects by position in the ordered list.
                        var filteredBarcodeResult = !string.IsNullOrWhiteSpace(config.Value)
                            ? FilterBarcodeResultsByValue(orderedBarcodes, config)
                            : FilterBarcodeResultsBySequence(orderedBarcodes, config);
                        // Each configuration adds at most one DetectedBarcode, and a configuration
                        // that matched nothing adds none.
                        if (filteredBarcodeResult != null)
                        {
                            detectedBarcodes.Add(new DetectedBarcode(config.BarcodeName, config.ContentTypeId, filteredBarcodeResult.Value));
                        }
                    }
                }
            }
            return detectedBarcodes;
        }

        /// <summary>
        /// Opens the file only to read its pixel size, with embedded color management and image
        /// data validation turned off. The stream and the image are disposed before the method
        /// returns.
        /// </summary>
        private Size GetImageDimensions(string filePath)
        {
            using (FileStream fileStream = File.OpenRead(filePath))
            using (Image image = Image.FromStream(fileStream, false, false))
            {
                return new Size(image.Width, image.Height);
            }
        }

        private List<EVVIVO.ImageProcessing.Barcode.Contracts.BarcodeResult> FilterBarcodeResultsByBarcodeType(List<BarcodeResult> barcodeResults, BarcodeDetectionConfiguration configuration)
        {
            if (barcodeResults != null && barcodeResults.Count > 0)
            {
                // The result type and the configured type are different enums, so they are
                // compared by name. For example, Code3of9 is looked up as "Code39", while a type
                // missing from SymbologyNames is compared by its own name.
                var barcodeType = SymbologyNames.TryGetValue(configuration.Type, out var symbology) ? symbology.ToString() : configuration.Type.ToString();
                return barcodeResults.Where(br => br.Type.ToString() == barcodeType).ToList();
            }
            return barcodeResults;
        }

        private List<EVVIVO.ImageProcessing.Barcode.Contracts.BarcodeResult> FilterBarcodeResultsByLocationType(List<BarcodeResult> barcodeResults, BarcodeDetectionConfiguration configuration, Size imageDimensions)
        {
            if (barcodeResults != null && barcodeResults.Count > 0)
            {
                var filteredBarcodeResults = new List<BarcodeResult>();
                // One region is computed per configuration from its Location setting and the image
                // size.
                var rectangleNumbers = GetRectangle(configuration.Location, imageDimensions);
                foreach (var barcodeResult in barcodeResults)
                {
                    // Results whose Location is not contained in the region are dropped, which can
                    // leave an empty list; the later steps then select nothing.
                    if (rectangleNumbers.Contains(barcodeResult.Location))
                    {
                        filteredBarcodeResults.Add(barcodeResult);
                    }
                }

                return filteredBarcodeResults;
            }
            return barcodeResults;
        }

        private BarcodeResult FilterBarcodeResultsBySequence(List<BarcodeResult> barcodeResults, BarcodeDetectionConfiguration configuration)
        {
            if (barcodeResults != null && barcodeResults.Count > 0)
            {
                // OrderNumber is 1-based: OrderNumber 2 gives index 1, the second barcode in the
                // chosen direction. A value of 0, a negative value or a value past the end yields
                // null.
                var idx = configuration.OrderNumber - 1;
                return idx >= 0 && idx < barcodeResults.Count ? barcodeResults[idx] : null;
            }
            return null;
        }

        private BarcodeResult FilterBarcodeResultsByValue(List<BarcodeResult> barcodeResults, BarcodeDetectionConfiguration configuration)
        {
            if (barcodeResults != null && barcodeResults.Count > 0)
            {
                // Value is used as a regular expression that may match anywhere in the barcode
                // value. The first match in the directional order wins.
                var foundBarcodeResults = barcodeResults.Where(br => Regex.IsMatch(br.Value, configuration.Value));
                return foundBarcodeResults.Any() ? foundBarcodeResults.First() : null;
            }
            return null;
        }

        /// <summary>
        /// Halves use integer division. For a page 1001 pixels high, TopHalf covers rows 0 to 499,
        /// and BottomHalf starts at Y 500 with a height of 500, so it ends at row 999.
        /// </summary>
        private static Rectangle GetRectangle(LocationType locationType, Size imageDimensions)
        {
            var rectangle = Rectangle.Empty;
            switch (locationType)
            {
                case LocationType.FullPage:
                    rectangle.X = 0;
                    rectangle.Y = 0;
                    rectangle.Width = imageDimensions.Width;
                    rectangle.Height = imageDimensions.Height;
                    break;
                case LocationType.TopHalf:
                    rectangle.X = 0;
                    rectangle.Y = 0;
                    rectangle.Width = imageDimensions.Width;
                    rectangle.Height = imageDimensions.Height / 2;
                    break;
                case LocationType.BottomHalf:
                    rectangle.X = 0;
                    rectangle.Y = imageDimensions.Height / 2;
                    rectangle.Width = imageDimensions.Width;
                    rectangle.Height = imageDimensions.Height / 2;
                    break;
                case LocationType.LeftSide:
                    rectangle.X = 0;
                    rectangle.Y = 0;
                    rectangle.Width = imageDimensions.Width / 2;
                    rectangle.Height = imageDimensions.Height;
                    break;
                case LocationType.RightSide:
                    rectangle.X = imageDimensions.Width / 2;
                    rectangle.Y = 0;
                    rectangle.Width = imageDimensions.Width / 2;
                    rectangle.Height = imageDimensions.Height;
                    break;
                // Location types not listed above use the whole page, the same as FullPage.
                default:
                    rectangle.X = 0;
                    rectangle.Y = 0;
                    rectangle.Width = imageDimensions.Width;
                    rectangle.Height = imageDimensions.Height;
                    break;
            }

            return rectangle;
        }

        private List<EVVIVO.ImageProcessing.Barcode.Contracts.BarcodeResult> OrderBarcodeResultsByDirection(List<BarcodeResult> barcodeResults, Direction direction)
        {
            if (barcodeResults != null && barcodeResults.Count > 0)
            {
                // OrderBy is stable, so barcodes with equal coordinates keep the recognizer's
                // order. Direction values not listed here also keep the incoming order.
                switch (direction)
                {
                    case Direction.TopBottom:
                        return barcodeResults.OrderBy(br => br.Location.Y).ToList();
                    case Direction.BottomTop:
                        return barcodeResults.OrderByDescending(br => br.Location.Y).ToList();
                    case Direction.LeftRight:
                        return barcodeResults.OrderBy(br => br.Location.X).ToList();
                    case Direction.RightLeft:
                        return barcodeResults.OrderByDescending(br => br.Location.X).ToList();
                    default:
                        return barcodeResults;
                }
            }
            return barcodeResults;
        }
    }
}

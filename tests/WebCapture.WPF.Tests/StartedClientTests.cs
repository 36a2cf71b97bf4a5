using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EVVIVO.ScanHost.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using Newtonsoft.Json.Linq;
using Tests.Shared;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using Xunit;

namespace WebCapture.WPF.Tests
{
    [Collection("Started client")]
    public class StartedClientTests
    {
        private readonly StartedClient _client;

        public StartedClientTests(StartedClient client)
        {
            _client = client;
        }

        private string AddBatch()
        {
            _client.Send(new AddBatchCommand { Profile = new ScanProfile() });
            return (string)_client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["BatchName"];
        }

        private JToken Documents(string batchName)
        {
            _client.Send(new GetWorkingBatchCommand { BatchName = batchName });
            return _client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["Documents"];
        }

        private static List<Guid> Pages(JToken document) => document["Pages"].Select(p => (Guid)p["PageImageId"]).ToList();

        [Fact]
        public void ABadTokenIsRefused()
        {
            Assert.True(_client.Refuses("not a token"));
            var token = StartedClient.NewToken();
            Assert.False(_client.Refuses(token));
            Assert.True(_client.Refuses(token));
        }

        [Fact]
        public void TheBatchStructureIsEdited()
        {
            var batchName = AddBatch();
            _client.Send(new AddDocumentCommand { BatchName = batchName });
            Assert.Single(_client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["Documents"]);
            var document = (Guid)Documents(batchName)[0]["DocumentId"];

            _client.Send(new GetAllBatchesCommand());
            Assert.Contains(_client.WaitFor(WebCaptureEvent.GetAllBatches)["Batches"], b => (string)b["BatchName"] == batchName);
            _client.Send(new OpenBatchCommand { BatchName = batchName });
            Assert.Equal(batchName, (string)_client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["BatchName"]);
            _client.Send(new SyncBatchCommand { BatchName = batchName });
            Assert.Equal(batchName, (string)_client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["BatchName"]);

            _client.Send(new SetDocumentMetadataCommand { BatchName = batchName, DocumentId = document, ContentTypeId = "invoice", ContentTypeDisplayName = "Invoice",
                IndexUser = "user-1", Metadata = new List<MetadataField> { new MetadataField("Amount", "12.50") } });
            var metadata = _client.WaitFor(WebCaptureEvent.SetDocumentMetadata)["Metadata"];
            Assert.Contains(metadata, m => (string)m["InternalName"] == "Amount" && (string)m["Value"] == "12.50");
            Assert.Contains(metadata, m => (string)m["InternalName"] == "DocType" && (string)m["Value"] == "Invoice");

            _client.Send(new CopyDocumentCommand { BatchName = batchName, DocumentId = document, TargetDocumentNumber = 1 });
            Assert.Equal(2, _client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["Documents"].Count());
            _client.Send(new DocumentDeleteCommand { BatchName = batchName, DocumentId = document });
            Assert.Single(_client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["Documents"]);
            _client.Send(new DocumentDeleteCommand { BatchName = batchName, DocumentId = document });
            Assert.Single(_client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["Documents"]);

            _client.Send(new DeleteBatchCommand { BatchName = batchName });
            Assert.DoesNotContain(_client.WaitFor(WebCaptureEvent.GetAllBatches)["Batches"], b => (string)b["BatchName"] == batchName);
        }

        [Fact]
        public void AFileImportedThroughTheDialogIsShownAndItsPagesEdited()
        {
            var batchName = AddBatch();
            _client.Send(new ImportFileCommand { BatchName = batchName, BlockedFileExtensions = new List<string>(),
                SeparationSettings = new SeparationSettings(), PopulationSettings = new PopulationSettings(), PageRemovalSettings = new PageRemovalSettings() });
            PickInFileDialog(MakeTiff(3));
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImportCompleted, 60));
            var document = Documents(batchName)[0];
            var documentId = (Guid)document["DocumentId"];
            var pages = Pages(document);
            Assert.Equal(3, pages.Count);

            // The thumbnails that the import makes may still be arriving.
            _client.Send(new GetImageThumbnailCommand { BatchName = batchName, DocumentId = documentId, RequestedImageThumbnail = pages[2] });
            Assert.NotNull(WaitForImage(pages[2], ImageTransmittedQuality.Thumbnail));
            Assert.True((int)_client.Next()["ImageBytes"] > 0);
            _client.Send(new GetImagePreviewCommand { RequestedBatch = batchName, RequestedDocument = documentId, RequestedImagePreview = pages[0] });
            Assert.NotNull(WaitForImage(pages[0], ImageTransmittedQuality.Preview));

            _client.Send(new ImageRotateCommand { BatchName = batchName, DocumentId = documentId, ImageId = pages[0], RotateDegrees = 90 });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImageRotated));
            using (var rotated = new Bitmap(Path.Combine(_client.ScanDirectory, pages[0] + ".tiff")))
            {
                Assert.Equal(new Size(300, 400), rotated.Size);
            }

            _client.Send(new ImageReorderCommand { ImageId = pages[2], SourceBatchName = batchName, SourceDocumentId = documentId, TargetDocumentId = documentId, TargetPageNumber = 0 });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImageReorderedEvent));
            _client.Send(new ImageReorderCommand { ImageId = Guid.NewGuid(), SourceBatchName = batchName, SourceDocumentId = documentId, TargetDocumentId = documentId, TargetPageNumber = 0 });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImageReorderedEvent));
            _client.Send(new ImageCopyCommand { ImageId = pages[0], SourceBatchName = batchName, SourceDocumentId = documentId, TargetDocumentId = documentId, TargetPageNumber = 3 });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImageCopiedEvent));
            _client.Send(new SnipRegionCommand { BatchName = batchName, DocumentId = documentId, ImageId = pages[1], Region = new Rect { x1 = 0.25, y1 = 0.25, x2 = 0.75, y2 = 0.75 } });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImageSnippedEvent));
            _client.Send(new ImageDeleteCommand { BatchName = batchName, DocumentId = documentId, ImageId = pages[1] });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImageDeleted));
            _client.WaitFor(WebCaptureEvent.CurrentWorkingBatch);

            var order = Pages(Documents(batchName)[0]);
            Assert.Equal(new[] { pages[2], pages[0] }, order.Take(2));
            Assert.Equal(4, order.Count);
            Assert.DoesNotContain(pages[1], order);

            _client.Send(new SplitDocumentCommand { BatchName = batchName, DocumentId = documentId, PageId = order[2] });
            var documents = _client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["Documents"];
            Assert.Equal(new[] { 2, 2 }, documents.Select(d => d["Pages"].Count()));
            _client.Send(new MoveImagesCommand { SourceImageIds = new[] { order[2] }, SourceBatchName = batchName, SourceDocumentId = (Guid)documents[1]["DocumentId"],
                TargetDocumentId = documentId, TargetPageNumber = 1 });
            Assert.Equal(new[] { 3, 1 }, _client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["Documents"].Select(d => d["Pages"].Count()));
            _client.Send(new DeleteImagesCommand { BatchName = batchName, DocumentId = documentId, ImageIds = new[] { order[2] } });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImagesDeleted));

            // The PDF library's licence check refuses, so the export fails.
            _client.Send(new ExportDocumentCommand { BatchName = batchName, DocumentId = documentId });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.DocumentExportFailedEvent));
        }

        [Fact]
        public void AnImportWithBarcodeSeparationCompletesWithoutBarcodesWhenTheReaderIsNotLicensed()
        {
            var batchName = AddBatch();
            _client.Send(new ImportFileCommand { BatchName = batchName, BlockedFileExtensions = new List<string>(),
                SeparationSettings = new SeparationSettings { Type = SeparationType.Barcode, Settings = "{\"Settings\":[{\"BarcodeName\":\"Separator\"}]}" },
                BarcodeDetectionConfigurations = new BarcodeDetectionConfigurations { Configurations = new List<BarcodeDetectionConfiguration> { new BarcodeDetectionConfiguration { BarcodeName = "Separator" } } },
                PopulationSettings = new PopulationSettings(), PageRemovalSettings = new PageRemovalSettings() });
            PickInFileDialog(MakeTiff(2));

            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImportCompleted, 120));
            Assert.Equal(new[] { 2 }, Documents(batchName).Select(d => d["Pages"].Count()));
            // Each page went to a barcode worker, whose read stopped at the imaging SDK's licence check.
            Assert.True(_client.Log.Count(line => line.Contains("ErrorInvalidLicense")) >= 2);
        }

        [Fact]
        public void TheStandInSourceIsListedAndScannedIntoTheBatch()
        {
            _client.Send(new GetAvailableScannersCommand());
            var scanner = _client.WaitFor(WebCaptureEvent.GetAvailableScanners, 60)["Scanners"].Single().ToObject<ScannerInformation>();
            Assert.Equal("TWAIN", scanner.ScannerType);

            var batchName = AddBatch();
            _client.Send(new ImportScanCommand { BatchName = batchName, ScannerSettings = new ScannerSettings { ScannerInformation = scanner, ScanSettings = new ScanSettings() },
                RescanSettings = new RescanSettings { PageIdsToOverwrite = new List<Guid>() },
                SeparationSettings = new SeparationSettings(), PopulationSettings = new PopulationSettings(), PageRemovalSettings = new PageRemovalSettings() });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ScanStarted, 60));
            Assert.Equal(3, (int)_client.WaitFor(WebCaptureEvent.ScanCompleted, 60)["ScannedPageCount"]);
            Assert.Equal(3, Pages(Documents(batchName)[0]).Count);

            _client.Send(new ImportScanCommand { BatchName = batchName, ScannerSettings = new ScannerSettings { ScannerInformation = new ScannerInformation { ScannerType = "TWAIN", ScannerId = "9", ScannerName = "No such scanner" } },
                RescanSettings = new RescanSettings { PageIdsToOverwrite = new List<Guid>() } });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ScannerUnavailable, 60));
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ScanFailed, 60));
        }

        /// <summary>
        /// Shows a window (its own UI thread), finds it in the client's window list and captures it into a new batch.
        /// </summary>
        private (string BatchName, Guid Page) CaptureWindow(Form form)
        {
            var batchName = AddBatch();
            var painted = new ManualResetEventSlim();
            var ui = new Thread(() =>
            {
                // The window is ready when its last control has painted.
                (form.Controls.Count > 0 ? form.Controls[form.Controls.Count - 1] : form).Paint += (s, e) => painted.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(painted.Wait(TimeSpan.FromSeconds(10)));

            JToken window = null;
            for (var i = 0; i < 20 && window == null; i++)
            {
                _client.Send(new GetWindowsCommand());
                window = _client.WaitFor(WebCaptureEvent.GetWindowsEvent)["Windows"].FirstOrDefault(w => (string)w["Title"] == form.Text);
            }
            Assert.NotNull(window);

            _client.Send(new CaptureScreenshotCommand { BatchName = batchName, HandleInt32 = (int)window["HandleInt32"] });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImageScanned));
            form.Invoke(new Action(form.Close));
            return (batchName, Pages(Documents(batchName)[0]).Single());
        }

        [Fact]
        public void AWindowIsListedAndCapturedIntoTheBatch()
        {
            var page = CaptureWindow(new Form { Text = "Window to capture", BackColor = Color.Blue }).Page;
            using (var capture = new Bitmap(Path.Combine(_client.ScanDirectory, page + ".tiff")))
            {
                Assert.Equal(Color.Blue.ToArgb(), capture.GetPixel(capture.Width / 2, capture.Height / 2).ToArgb());
            }
        }

        [Fact]
        public void ARegionIsReadByOcr()
        {
            var form = new Form { Text = "Printed text", BackColor = Color.White, Width = 600, Height = 300 };
            form.Controls.Add(new Label { Text = "INVOICE 12345", Font = new Font(FontFamily.GenericSansSerif, 28), ForeColor = Color.Black, AutoSize = true, Location = new Point(20, 20) });
            var page = CaptureWindow(form).Page;

            _client.Send(new OcrRegionCommand { ImageGuid = page, Region = new Rect { x1 = 0, y1 = 0, x2 = 1, y2 = 0.5 } });
            var printed = _client.WaitFor(WebCaptureEvent.OcrCompletedEvent, 120)["OcrResponse"];
            Assert.Equal("INVOICE 12345", (string)printed["Text"]);
            Assert.True((float)printed["Confidence"] > 0);

            _client.Send(new OcrRegionCommand { ImageGuid = page, Region = new Rect { x1 = 0.1, y1 = 0.6, x2 = 0.9, y2 = 0.9 } });
            Assert.Equal("", (string)_client.WaitFor(WebCaptureEvent.OcrCompletedEvent, 120)["OcrResponse"]["Text"]);
        }

        [Fact]
        public void TheSettingsAreStoredAndRead()
        {
            var scannerSettings = new ScannerSettings { ScannerInformation = new ScannerInformation { ScannerType = "TWAIN", ScannerId = "1", ScannerName = "Feeder" }, ScanSettings = new ScanSettings { Resolution = 200 } };
            _client.Send(new SetScannerSettingsCommand { ScannerSettings = scannerSettings });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.GetScannerSettings));
            _client.Send(new GetScannerSettingsCommand());
            Assert.Equal("Feeder", (string)_client.WaitFor(WebCaptureEvent.GetScannerSettings)["ScannerSettings"]["ScannerInformation"]["ScannerName"]);

            _client.Send(new SetSeparationSettingsCommand { SeparationSettings = new SeparationSettings { Type = SeparationType.PageCount, Settings = "{\"PagesPerDocument\":2}" } });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.GetSeparationSettings));
            _client.Send(new GetSeparationSettingsCommand());
            Assert.Equal((int)SeparationType.PageCount, (int)_client.WaitFor(WebCaptureEvent.GetSeparationSettings)["SeparationSettings"]["Type"]);

            _client.Send(new SetPopulationSettingsCommand { PopulationSettings = new PopulationSettings { Type = PopulationType.Barcode, Settings = "{}" } });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.GetPopulationSettings));
            _client.Send(new GetPopulationSettingsCommand());
            Assert.Equal((int)PopulationType.Barcode, (int)_client.WaitFor(WebCaptureEvent.GetPopulationSettings)["PopulationSettings"]["Type"]);

            _client.Send(new SetPageRemovalSettingsCommand { PageRemovalSettings = new PageRemovalSettings { Type = PageRemovalType.Barcode, Settings = "{}" } });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.GetPageRemovalSettings));
            _client.Send(new GetPageRemovalSettingsCommand());
            Assert.Equal((int)PageRemovalType.Barcode, (int)_client.WaitFor(WebCaptureEvent.GetPageRemovalSettings)["PageRemovalSettings"]["Type"]);

            _client.Send(new SetBarcodeDetectionsCommand { BarcodeDetections = new BarcodeDetectionConfigurations { Configurations = new List<BarcodeDetectionConfiguration> { new BarcodeDetectionConfiguration { BarcodeName = "Separator" } } } });
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.GetBarcodeDetections));
            _client.Send(new GetBarcodeDetectionsCommand());
            Assert.Equal("Separator", (string)_client.WaitFor(WebCaptureEvent.GetBarcodeDetections)["BarcodeDetections"]["Configurations"][0]["BarcodeName"]);

            _client.Send(new RequestApplicationVersionCommand());
            Assert.Matches(@"^[1-9]\d*(\.\d+){3}$", (string)_client.WaitFor(WebCaptureEvent.RequestApplicationVersion)["Version"]);
        }

        private JObject WaitForImage(Guid imageId, ImageTransmittedQuality quality)
        {
            JObject image;
            do
            {
                image = _client.WaitFor(WebCaptureEvent.ImageTransmitted);
            }
            while (image != null && ((Guid)image["ImageId"] != imageId || (int)image["Quality"] != (int)quality));
            return image;
        }

        internal static void PickInFileDialog(string path)
        {
            var dialog = "";
            for (var i = 0; i < 50 && dialog == ""; i++)
            {
                Thread.Sleep(200);
                dialog = XDoTool("search --name \"Import files\"").Split('\n')[0];
            }
            XDoTool("windowfocus --sync " + dialog);
            XDoTool("type --delay 10 \"" + path + "\"");
            XDoTool("key Return");
        }

        private static string XDoTool(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }

        private string MakeTiff(int pages) => MakeTiff(_client.Home, pages, 400, 300);

        internal static string MakeTiff(string folder, int pages, int width, int height, bool noise = false)
        {
            var random = new Random(1);
            return TestTiff.Write(Path.Combine(folder, Guid.NewGuid() + ".tiff"), pages, width, height,
                (page, x, y) => noise ? (byte)random.Next(256) : (byte)((x + y + page * 50) % 256));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CYRIRIO.SystemsLayer;
using EVVIVO.Logging.Multicast.MsSQLiteProvider;
using EVVIVO.Pas.Ocr.Contracts;
using Microsoft.Extensions.Logging;
using WebCapture.Contracts;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Persistence.SQLite;
using Tests.Shared;

namespace WebCapture.Services.Tests
{
    /// <summary>
    /// The client's services over stores in a folder of their own, with the page's side recorded.
    /// </summary>
    public class TestClient : IWebCaptureConfiguration, IImageSQLiteConfig, IBatchSQLiteConfig, IDocumentFileSQLiteConfig, ISettingsSQLiteConfig,
        IHostCommunication, IPresentOpenFileDialog
    {
        public TestClient()
        {
            BaseStorageDirectory = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid());
            ScanDirectory = Path.Combine(BaseStorageDirectory, "Scan");
            Directory.CreateDirectory(ScanDirectory);

            var logger = new TestLogger();
            Logger = logger;
            BatchProcessor = new BatchProcessor(this, logger, new BatchLockingService(this, logger, new BatchCache(this, logger)));
            ImageStore = new FileImageCache(this, new NamedReaderWriterLocker(new MsLoggerProviderInterop(LogLevel.Warning, logger).CreateLogger("test"), null), logger);
            ThumbnailCache = new ThumbnailCache(this, logger);
            Processor = new ImageTransformationProcessor(1);
        }

        public TestLogger Logger { get; }
        public BatchProcessor BatchProcessor { get; }
        public FileImageCache ImageStore { get; }
        public ThumbnailCache ThumbnailCache { get; }
        public ImageTransformationProcessor Processor { get; }
        public List<IEvent> Events { get; } = new List<IEvent>();
        public List<string> FilesToPick { get; } = new List<string>();

        public string ScanDirectory { get; }
        public string ThumbnailsDirectory => Path.Combine(ScanDirectory, "ScanThumbnails");
        public string CaptureFilenameExtension => ".tiff";
        public int ThumbnailMaxLargeEdge => 300;
        public ImageFormat ThumbnailOutputImageFormat => ImageFormat.Jpeg;
        public int PreviewMaxSmallEdge => 1000;
        public ImageFormat PreviewOutputImageFormat => ImageFormat.Jpeg;
        public string TestCaptureDirectory { get; set; }
        public string Version => "1.0";
        public string BaseStorageDirectory { get; set; }
        public string OverrideCertificatePath { get; set; }
        public string OverrideCertificatePass { get; set; }
        public bool UseSSL { get; set; }
        public int ThumbnailGenerationThreshold { get; set; } = 2048000;
        public string ImageRelativeFileName => Path.Combine(BaseStorageDirectory, "images.db");
        public string BatchRelativeFileName => Path.Combine(BaseStorageDirectory, "batches.db");
        public string DocumentFileRelativeFileName => Path.Combine(BaseStorageDirectory, "batches.db");
        public string SettingsRelativeFileName => Path.Combine(BaseStorageDirectory, "settings.db");

        public void Start() { }

        public void SendEvent(IEvent ev, Guid instanceId)
        {
            lock (Events) Events.Add(ev);
        }

        public void SendImage(IImage img, ImageTransmittedQuality qual, string BatchName, Guid documentId, uint pageOrder, Guid instanceId, bool CloseStream = true)
        {
        }

        public void PresentOpenFileDialog(string filter, Action<List<string>> callback)
        {
            callback(FilesToPick);
        }

        /// <summary>
        /// Writes a grayscale TIFF, a page for each flag: a blank white page, or one full of gray noise.
        /// </summary>
        public string MakeTiff(params bool[] blankPages)
        {
            var random = new Random(1);
            return TestTiff.Write(Path.Combine(BaseStorageDirectory, Guid.NewGuid() + ".tiff"), blankPages.Length, 200, 100,
                (page, x, y) => blankPages[page] ? (byte)255 : (byte)random.Next(256));
        }
    }
}

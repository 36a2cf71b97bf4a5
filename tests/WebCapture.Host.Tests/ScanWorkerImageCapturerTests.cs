using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CYRIRIO.SystemsLayer;
using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;
using WebCapture.Services;
using Xunit;
using ColorMode = EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums.ColorMode;

namespace WebCapture.Host.Tests
{
    // Runs the scan worker process (032) over the TWAIN stand-in, whose one source has three pages in its feeder.
    public class ScanWorkerImageCapturerTests : IDisposable
    {
        private readonly Configuration _configuration = new Configuration();
        private readonly ScanWorkerImageCapturer _capturer;
        private readonly List<string> _calls = new List<string>();
        private readonly List<IFileImage> _pages = new List<IFileImage>();

        public ScanWorkerImageCapturerTests()
        {
            Directory.CreateDirectory(_configuration.ScanDirectory);
            _capturer = new ScanWorkerImageCapturer(_configuration,
                new FileImageCache(_configuration, new NamedReaderWriterLocker(null, null), null), new QuietLogger());
        }

        public void Dispose() => Directory.Delete(_configuration.ScanDirectory, true);

        private void Scan(string scannerId, string scannerName, List<Guid> pagesToReplace)
        {
            _capturer.Begin((page, wasCompressed, wasRescan) =>
                {
                    _pages.Add(page);
                    _calls.Add("page" + (wasCompressed ? " compressed" : "") + (wasRescan ? " rescanned" : ""));
                },
                () => _calls.Add("complete"),
                messages => _calls.AddRange(messages),
                scannerId, scannerName, new ScanSettings { Resolution = 100, Mode = ColorMode.BlackWhite, Size = PaperSize.Letter }, pagesToReplace);
        }

        [Fact]
        public void The_worker_lists_the_stand_in_source_as_a_TWAIN_scanner()
        {
            var scanner = Assert.Single(_capturer.GetAvailableScanners());
            Assert.Equal("TWAIN", scanner.ScannerType);
            Assert.Equal("0", scanner.ScannerId);
            Assert.Equal("Stand-in Feeder", scanner.ScannerName);
        }

        [Fact]
        public void A_scan_hands_on_each_page_as_a_store_file_and_a_rescanned_page_keeps_its_id()
        {
            var replaced = Guid.NewGuid();
            Scan("0", "Stand-in Feeder", new List<Guid> { replaced });

            Assert.Equal(new[] { "Setting this capability is not supported: CAP_DUPLEXENABLED",
                "page compressed rescanned", "page compressed", "page compressed", "complete" }, _calls);
            Assert.Equal(replaced, _pages[0].ImageUUID);
            var storeFiles = _pages.Select(p => Path.Combine(_configuration.ScanDirectory, p.ImageUUID + ".tiff")).ToList();
            Assert.Equal(storeFiles, _pages.Select(p => p.FilePath));
            Assert.Equal(storeFiles.OrderBy(f => f), Directory.GetFiles(_configuration.ScanDirectory).OrderBy(f => f));
            using (var page = Image.FromFile(_pages[2].FilePath))
            {
                Assert.Equal(ImageFormat.Tiff.Guid, page.RawFormat.Guid);
                Assert.Equal(new Size(850, 1100), page.Size);
            }
            Assert.Equal(File.ReadAllBytes(_pages[2].FilePath)[0], _pages[2].GetStream().ReadByte());
        }

        [Fact]
        public void A_scan_from_an_unknown_scanner_completes_without_pages()
        {
            Scan("9", "No Such Scanner", null);

            Assert.Equal(new[] { "complete" }, _calls);
            Assert.Empty(Directory.GetFiles(_configuration.ScanDirectory));
        }

        private class Configuration : IWebCaptureConfiguration
        {
            public string ScanDirectory { get; } = Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid().ToString("N"));
            public string ThumbnailsDirectory { get; }
            public string CaptureFilenameExtension { get; } = ".tiff";
            public int ThumbnailMaxLargeEdge { get; }
            public ImageFormat ThumbnailOutputImageFormat { get; }
            public int PreviewMaxSmallEdge { get; }
            public ImageFormat PreviewOutputImageFormat { get; }
            public string TestCaptureDirectory { get; set; }
            public string Version { get; }
            public string BaseStorageDirectory { get; set; }
            public string OverrideCertificatePath { get; set; }
            public string OverrideCertificatePass { get; set; }
            public bool UseSSL { get; set; }
            public int ThumbnailGenerationThreshold { get; set; }
        }

        private class QuietLogger : ILogger
        {
            public void Always(string message, params object[] args) { }
            public void Critical(string message, params object[] args) { }
            public void Critical(string message, Exception exception, params object[] args) { }
            public void Debug(string message, params object[] args) { }
            public void Error(string message, params object[] args) { }
            public void Error(string message, Exception exception, params object[] args) { }
            public void Fatal(string message, params object[] args) { }
            public void Fatal(string message, Exception exception, params object[] args) { }
            public void Info(string message, params object[] args) { }
            public void Verbose(string message, params object[] args) { }
            public void Warning(string message, params object[] args) { }
        }
    }
}

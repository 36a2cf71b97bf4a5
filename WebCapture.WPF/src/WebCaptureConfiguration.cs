/*
 * Builds one settings object, filled entirely in the constructor, that the application
 * configuration and several SQLite stores share. The scan folder is resolved and created first,
 * because the thumbnail paths are derived from it. The constructor then fixes the image formats
 * and size limits, places the database files under the roaming application data folder, and reads
 * the certificate, SSL and threshold options from app settings. App settings are read only once,
 * when the object is built.
 */
using System;
using System.Configuration;
using System.Drawing.Imaging;
using System.Security.Authentication;
using WebCapture.Host;
using System.IO;
using WebCapture.Persistence.SQLite;
using WebCapture.Contracts;
using WebCapture.Contracts.Config;

namespace WebCapture.WPF
{
    /// <summary>
    /// One instance satisfies the application configuration interface and all five SQLite
    /// configuration interfaces, so every store reads its paths from the same object.
    /// </summary>
    public class WebCaptureConfiguration : IWebCaptureConfiguration, IImageSQLiteConfig, IBatchSQLiteConfig, IDocumentFileSQLiteConfig, ILogSQLiteConfig, ISettingsSQLiteConfig
    {
        // Constructor
        public WebCaptureConfiguration()
        {
            // A missing key yields null, which takes the default branch below, just like an empty
            // value or "default" in any casing.
            this.ScanDirectory = ConfigurationManager.AppSettings["ScanDirectory"];
            if (string.IsNullOrEmpty(this.ScanDirectory) || this.ScanDirectory.ToLower().Equals("default"))
            {
                var myPictures = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
                // CreateSubdirectory returns the existing folder if "Scan" is already there, so
                // repeated starts reuse it.
                var scan = myPictures.CreateSubdirectory("Scan");
                this.ScanDirectory = scan.FullName;
            }
            else
            {
                // If file is specified, use that as the directory
                if (File.Exists(this.ScanDirectory))
                {
                    // do nothing. We can only scan a directory
                }
                else
                {
                    // CreateDirectory also creates any missing parent folders and does nothing if
                    // the folder already exists.
                    Directory.CreateDirectory(this.ScanDirectory);
                }
            }

            // Both directories resolve to the same ScanThumbnails folder inside the scan folder,
            // and neither is created here.
            this.ThumbnailsDirectory = Path.Combine(this.ScanDirectory, "ScanThumbnails");
            this.TestCaptureDirectory = Path.Combine(this.ScanDirectory, "ScanThumbnails");

            this.CaptureFilenameExtension = ".tiff";

            this.ThumbnailOutputImageFormat = ImageFormat.Jpeg;
            this.ThumbnailMaxLargeEdge = 300;
            
            this.PreviewMaxSmallEdge = 1000;
            this.PreviewOutputImageFormat = ImageFormat.Jpeg;

            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            this.BaseStorageDirectory = Path.Combine(appData, "Scan");
            // All database files live in a Scan folder under the roaming application data folder,
            // and batches and document files share batches.db.
            this.ImageRelativeFileName = Path.Combine(this.BaseStorageDirectory, "images.db");
            this.BatchRelativeFileName = Path.Combine(this.BaseStorageDirectory, "batches.db");
            this.DocumentFileRelativeFileName = Path.Combine(this.BaseStorageDirectory, "batches.db");
            this.SettingsRelativeFileName = Path.Combine(this.BaseStorageDirectory, "settings.db");
            this.LogRelativeFileName = Path.Combine(this.BaseStorageDirectory, "logs.db");
            this.RelativeFileName = "Persistence.db";
            this.Version = typeof(WebCaptureConfiguration).Assembly.GetName().Version.ToString();

            this.OverrideCertificatePath = ConfigurationManager.AppSettings["CertificateOverridePath"];
            this.OverrideCertificatePass = ConfigurationManager.AppSettings["CertificateOverridePassword"];

            bool useSSL;

            // A missing or unparsable value such as "yes" makes TryParse fail, so SSL stays off;
            // only text that parses as true turns it on.
            this.UseSSL = bool.TryParse(ConfigurationManager.AppSettings["UseSSL"], out useSSL) && useSSL;

            var fallBackThumbnailGenerationThreshold = 2048000;
            var thumbnailGenerationThreshold = ConfigurationManager.AppSettings["ThumbnailGenerationThreshold"];
            // Blank or non-numeric values fall back to 2048000, while "500000" gives 500000, and
            // "0" or negative numbers are kept as given.
            this.ThumbnailGenerationThreshold = !string.IsNullOrWhiteSpace(thumbnailGenerationThreshold) && int.TryParse(thumbnailGenerationThreshold, out var result) ? result : fallBackThumbnailGenerationThreshold;
        }

        public string BaseStorageDirectory { get; set; }
        public string ScanDirectory { get; }
        public string CaptureFilenameExtension { get; }
        public int ThumbnailMaxLargeEdge { get; }
        public ImageFormat ThumbnailOutputImageFormat { get; }

        public int PreviewMaxSmallEdge { get; }

        public ImageFormat PreviewOutputImageFormat { get; }
        public string TestCaptureDirectory { get; set; }
        public string RelativeFileName { get; }
        public string Version { get; }

        public string ImageRelativeFileName { get; }

        public string BatchRelativeFileName { get; }

        public string LogRelativeFileName { get; }

        public string DocumentFileRelativeFileName { get; }

        public string SettingsRelativeFileName { get; }
        public string OverrideCertificatePath { get; set; }

        public string OverrideCertificatePass { get; set; }

        public bool UseSSL { get; set; }

        public int ThumbnailGenerationThreshold { get; set; }

        public string ThumbnailsDirectory { get; set; }
    }
}

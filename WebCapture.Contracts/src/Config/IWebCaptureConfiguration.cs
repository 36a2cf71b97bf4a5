/*
 * Application settings: storage directories, the capture file extension, thumbnail and preview
 * size limits and output formats, the version and SSL certificate options. Properties with setters
 * can be changed through the interface; the rest are read-only to callers.
 */
using System.Drawing.Imaging;

namespace WebCapture.Contracts.Config
{
    public interface IWebCaptureConfiguration
    {
        string ScanDirectory { get; }
        string ThumbnailsDirectory { get; }
        string CaptureFilenameExtension { get; }
        /// <summary>
        /// Thumbnails are bounded on their larger edge, while previews are bounded on their smaller
        /// edge.
        /// </summary>
        int ThumbnailMaxLargeEdge { get; }
        ImageFormat ThumbnailOutputImageFormat { get; }
        int PreviewMaxSmallEdge { get; }
        ImageFormat PreviewOutputImageFormat { get; }
        string TestCaptureDirectory { get; set; }
        string Version { get; }
        string BaseStorageDirectory { get; set; }
        string OverrideCertificatePath { get; set; }
        string OverrideCertificatePass { get; set; }
        bool UseSSL { get; set; }
        int ThumbnailGenerationThreshold { get; set; }
    }
}

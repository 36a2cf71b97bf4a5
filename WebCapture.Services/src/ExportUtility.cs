/*
 * Builds file paths inside a Downloads folder under the configured scan directory.
 */
using System.IO;
using System.Net.Http;
using Contracts = WebCapture.Contracts;
using System.Security.Cryptography;
using CoreService;
using System.ServiceModel;
using Capture.Core.Data.Serialization;
using System.ServiceModel.Description;
using EVVIVO.Logging.Contracts;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;

namespace WebCapture.Services
{
    public static class ExportUtility
    {
        private static readonly string DownloadDirectoryName = "Downloads";
        public static string BuildDocumentPath(Contracts.Config.IWebCaptureConfiguration config, string filename)
        {
            // For example, ScanDirectory "C:\Scan" and filename "a.pdf" give
            // "C:\Scan\Downloads\a.pdf". Path.Combine returns the filename alone if it is a rooted
            // path.
            return Path.Combine(config.ScanDirectory, DownloadDirectoryName, filename);
        }
    }
}

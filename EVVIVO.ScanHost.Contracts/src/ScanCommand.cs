/*
 * Request message for the scan host, stored under the pipe name in PIPE_NAME. A command either
 * asks for the scanner list (GetScanners true) or starts a scan with a scanner, settings, target
 * directory and file extension. The two static factories each build exactly one of these forms;
 * ScannerInformation is the concrete scanner identity used by both commands and responses.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile;

namespace EVVIVO.ScanHost.Contracts
{
    public class ScanCapability
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ScanCommand
    {
        public const string PIPE_NAME = "KLScanCommandPipe";

        public bool GetScanners { get; set; }
        public ScannerInformation Scanner { get; set; }
        public ScanSettings ScanSettings { get; set; }
        public string ScanDirectory { get; set; }
        public string FileExtension { get; set; }

        public bool TryUseScannerCompression { get; set; }

        /// <summary>
        /// Leaves every property at its default, so GetScanners is false and every reference is
        /// null.
        /// </summary>
        public ScanCommand()
        {

        }

        /// <summary>
        /// Chains to this(false), so a scan command built here always has GetScanners false.
        /// </summary>
        private ScanCommand(ScannerInformation scanner, ScanSettings scanSettings, string scanDirectory, string fileExtension, bool tryUseScannerCompression) : this(false)
        {
            Scanner = scanner;
            ScanSettings = scanSettings;
            ScanDirectory = scanDirectory;
            FileExtension = fileExtension;
            TryUseScannerCompression = tryUseScannerCompression;
        }

        private ScanCommand(bool getScanners)
        {
            GetScanners = getScanners;
        }

        public static ScanCommand GetScannerList()
        {
            return new ScanCommand(true);
        }

        /// <summary>
        /// Files default to the ".tiff" extension, with scanner compression requested unless the
        /// caller passes false.
        /// </summary>
        public static ScanCommand BeginScan(ScannerInformation scanner, ScanSettings scanSettings, string scanDirectory, string fileExtension = ".tiff", bool tryUseScannerCompression = true)
        {
            return new ScanCommand(scanner, scanSettings, scanDirectory, fileExtension, tryUseScannerCompression);
        }
    }

    public class ScannerInformation : IScannerInformation
    {
        public string ScannerType { get; set; }
        public string ScannerId { get; set; }
        public string ScannerName { get; set; }
    }
}

/*
 * Pairs a scanner's identity with its scan settings. The constructor that takes v151 settings
 * carries over the scanner type, id, name and ShowConfiguration flag and fills in fixed defaults
 * for everything else.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using System;

namespace EVVIVO.ScanHost.Contracts.Configuration
{
    public class ScannerSettings
    {
        public Version Version { get; set; } = new Version("1.6.0.0");
        public ScannerInformation ScannerInformation { get; set; }
        public ScanSettings ScanSettings { get; set; }

        public ScannerSettings() { }

        /// <summary>
        /// Reads the argument's members with no null check, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public ScannerSettings(Versioned.v151.ScannerSettings scannerSettings)
        {
            ScannerInformation = new ScannerInformation
            {
                ScannerType = scannerSettings.Type,
                ScannerId = scannerSettings.ScannerId,
                ScannerName = scannerSettings.ScannerName
            };

            // Older settings carry no image options, so the fixed defaults used here are
            // black-and-white, 300 dpi, simplex, auto size and portrait.
            ScanSettings = new ScanSettings
            {
                Mode = Profile.Enums.ColorMode.BlackWhite,
                Resolution = 300,
                Type = Profile.Enums.ScanType.Simplex,
                Size = Profile.Enums.PaperSize.Auto,
                Orientation = Profile.Enums.PageOrientation.Portrait,
                ShowConfiguration = scannerSettings.ShowConfiguration
            };
        }
    }
}

/*
 * Image settings for a scan; the constructor sets Resolution to 300, while the enum properties
 * keep their zero members BlackWhite, Simplex, Auto and Portrait.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;

namespace EVVIVO.ScanHost.Contracts.Configuration.Profile
{
    public class ScanSettings
    {
        public ColorMode Mode { get; set; }
        public int Resolution { get; set; }
        public ScanType Type { get; set; }
        public PaperSize Size { get; set; }
        public PageOrientation Orientation { get; set; }
        public bool ShowConfiguration { get; set; }
        public ScanSettings()
        {
            Resolution = 300;
        }
    }
}

namespace EVVIVO.ScanHost.Contracts.Versioned.v151
{
    public class ScannerSettings
    {
        public string Type { get; set; }
        public string ScannerId { get; set; }
        public string ScannerName { get; set; }
        public bool ShowConfiguration { get; set; }
    }
}

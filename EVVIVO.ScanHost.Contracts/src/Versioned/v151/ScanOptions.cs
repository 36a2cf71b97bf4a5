using System.Collections.Generic;

namespace EVVIVO.ScanHost.Contracts.Versioned.v151
{
    public class ScanOptions
    {
        public int BlankPageBytesThreshold { get; set; }
        public List<int> PagesPerDocumentOptions { get; set; }
    }
}

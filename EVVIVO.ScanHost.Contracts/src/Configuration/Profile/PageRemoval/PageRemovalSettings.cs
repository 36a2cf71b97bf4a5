/*
 * Page-removal configuration: PageRemovalSettings picks a strategy by Type and keeps its options
 * as a single string, and BarcodePageRemovalSettings holds a list of barcode names.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;
using System.Collections.Generic;

namespace EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval
{
    public class BarcodePageRemovalSetting
    {
        public string BarcodeName { get; set; }
    }

    public class BarcodePageRemovalSettings
    {
        public List<BarcodePageRemovalSetting> Settings { get; set; }
    }

    public class PageRemovalSettings
    {
        public PageRemovalType Type { get; set; }
        public string Settings { get; set; }
        public Version Version { get; set; } = new Version("1.6.0.0");
    }
}

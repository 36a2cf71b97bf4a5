/*
 * Separation configuration: SeparationSettings picks a strategy by Type and stores its options as
 * a JSON string whose shape depends on that Type. The ScanOptions constructor turns older options
 * into this form by choosing between blank-page and page-count separation.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;
using System.Collections.Generic;
using EVVIVO.ScanHost.Contracts.Versioned.v151;
using Newtonsoft.Json;

namespace EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation
{
    public class BarcodeSeparationSetting
    {
        public string BarcodeName { get; set; }
        public Guid? ContentTypeId { get; set; }
    }

    public class BarcodeSeparationSettings
    {
        public List<BarcodeSeparationSetting> Settings { get; set; }
    }

    public class SeparationSettings
    {
        public SeparationType Type { get; set; }
        public string Settings { get; set; }
        public Version Version { get; set; } = new Version("1.6.0.0");

        /// <summary>
        /// Leaves Type at None and Settings null.
        /// </summary>
        public SeparationSettings() { }

        /// <summary>
        /// A threshold of -1 selects page-count separation; any other value selects blank-page
        /// separation. For example, a threshold of 5000 gives Type BlankPage and Settings
        /// {"BlankPageBytesThreshold":5000}, while -1 gives PageCount and the serialized
        /// PagesPerDocumentOptions list. A null argument leaves Type None and Settings null.
        /// </summary>
        public SeparationSettings(ScanOptions scanOptions)
        {
            if (scanOptions != null)
            {
                Type = scanOptions.BlankPageBytesThreshold != -1 ? SeparationType.BlankPage : SeparationType.PageCount;
                Settings = scanOptions.BlankPageBytesThreshold != -1 ?
                    JsonConvert.SerializeObject(new BlankPageSeparationSettings
                    {
                        BlankPageBytesThreshold = scanOptions.BlankPageBytesThreshold
                    }) : JsonConvert.SerializeObject(new PageCountSeparationOptions
                    {
                        PagesPerDocumentOptions = scanOptions.PagesPerDocumentOptions
                    });
            }
        }
    }

    public class BlankPageSeparationSettings
    {
        public int BlankPageBytesThreshold { get; set; }
    }

    public class PageCountSeparationOptions
    {
        /// <summary>
        /// A list of page counts, unlike PageCountSeparationSettings below, which holds a single
        /// count.
        /// </summary>
        public List<int> PagesPerDocumentOptions { get; set; }
    }

    public class PageCountSeparationSettings
    {
        public int PagesPerDocument { get; set; }
    }
}

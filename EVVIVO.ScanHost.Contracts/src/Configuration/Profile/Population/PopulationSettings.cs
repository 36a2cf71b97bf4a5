/*
 * Field-population configuration: PopulationSettings picks a strategy by Type and keeps its
 * options as a string, and each BarcodePopulationSetting ties a barcode name to a batch or
 * document field, its value and its flags.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;
using System.Collections.Generic;

namespace EVVIVO.ScanHost.Contracts.Configuration.Profile.Population
{
    public class BarcodePopulationSetting
    {
        public string BarcodeName { get; set; }
        /// <summary>
        /// Selects whether FieldName refers to a batch property or a document property.
        /// </summary>
        public PropertyType FieldType { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public bool Lock { get; set; }
        public bool ParseJSON { get; set; }
    }

    public class BarcodePopulationSettings
    {
        public List<BarcodePopulationSetting> Settings { get; set; }
    }

    public class PopulationSettings
    {
        public PopulationType Type { get; set; }
        public string Settings { get; set; }
        public Version Version { get; set; } = new Version("1.6.0.0");
    }
}

/*
 * Applies scan profile rules. UpdateCurrentScanTimeSettings takes the separation, population and
 * page removal settings. The other methods take DetectedBarcode lists, as produced by
 * IBarcodeDetector, plus a document content type, and return separation, field population or page
 * removal results. BarcodingRequired is read-only.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using System;
using System.Collections.Generic;
using WebCapture.Contracts.Image;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;

namespace WebCapture.Contracts.Services
{
    public interface IScanProfileProcessor
    {
        bool BarcodingRequired { get; }
        void UpdateCurrentScanTimeSettings(SeparationSettings separationSettings, PopulationSettings populationSettings, PageRemovalSettings pageRemovalSettings);
        SeparationAction GetRequiredSeparations(List<DetectedBarcode> detectedBarcodes,
                IImage image, string batchName, Guid documentId, string documentContentTypeId);
        bool RequiresPageCountSeparation(string batchName, Guid documentId);
        /// <summary>
        /// Results are grouped by PropertyType, and each key maps to a list of population fields.
        /// </summary>
        Dictionary<PropertyType, List<PopulationMetadataField>> GetFieldPopulations(List<DetectedBarcode> detectedBarcodes, string documentContentTypeId);
        bool PageRemovalRequired(List<DetectedBarcode> detectedBarcodes, string documentContentTypeId);
    }
}

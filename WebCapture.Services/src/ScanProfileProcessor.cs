/*
 * Holds the current scan profile rules and answers questions about each page: whether to split the
 * document, which metadata fields to fill and whether to remove the page. Rules are set either by
 * deserializing the profile's JSON in UpdateCurrentScanTimeSettings or through the individual
 * setters, and a null rule means that feature is off. Detected barcodes are first narrowed to
 * those that apply to the document's content type. Page count checks look up the current document
 * through the batch processor.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WebCapture.Contracts;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services
{
    public class ScanProfileProcessor : IScanProfileProcessor
    {
        private readonly IBatchProcessor _batchProcessor;

        /// <summary>
        /// After UpdateCurrentScanTimeSettings at most one of the three separation settings is
        /// non-null, because all come from the single SeparationSettings.Type; the setters can set
        /// more than one.
        /// </summary>
        private BarcodeSeparationSettings barcodeSeparationSettings;
        private BlankPageSeparationSettings blankPageSeparationSettings;
        private PageCountSeparationSettings pageCountSeparationSettings;
        private BarcodePopulationSettings barcodePopulationSettings;
        private BarcodePageRemovalSettings barcodePageRemovalSettings;

        public ScanProfileProcessor(IBatchProcessor batchProcessor)
        {
            _batchProcessor = batchProcessor;
        }

        /// <summary>
        /// True if any barcode-based rule object is set, even one whose Settings list is empty.
        /// </summary>
        public bool BarcodingRequired => barcodeSeparationSettings != null || barcodePopulationSettings != null || barcodePageRemovalSettings != null;

        public void UpdateCurrentScanTimeSettings(SeparationSettings separationSettings, PopulationSettings populationSettings, PageRemovalSettings pageRemovalSettings)
        {
            // Every field is rebuilt on each call, so rules from a previous profile are cleared
            // when the new profile uses another type. All three arguments must be non-null, since
            // Type is read from each.
            barcodeSeparationSettings = separationSettings.Type == SeparationType.Barcode ? JsonConvert.DeserializeObject<BarcodeSeparationSettings>(separationSettings.Settings) : null;
            blankPageSeparationSettings = separationSettings.Type == SeparationType.BlankPage ? JsonConvert.DeserializeObject<BlankPageSeparationSettings>(separationSettings.Settings) : null;
            pageCountSeparationSettings = separationSettings.Type == SeparationType.PageCount ? ParsePageCountSeparationSettings(separationSettings.Settings) : null;

            barcodePopulationSettings = populationSettings.Type == PopulationType.Barcode ? JsonConvert.DeserializeObject<BarcodePopulationSettings>(populationSettings.Settings) : null;

            barcodePageRemovalSettings = pageRemovalSettings.Type == PageRemovalType.Barcode ? JsonConvert.DeserializeObject<BarcodePageRemovalSettings>(pageRemovalSettings.Settings) : null;
        }

        private PageCountSeparationSettings ParsePageCountSeparationSettings(string separationSettings)
        {
            try
            {
                // MissingMemberHandling.Error makes JSON that has properties the type lacks fail
                // to parse; the catch turns that, or any other parse failure, into null, which
                // switches page count separation off.
                return JsonConvert.DeserializeObject<PageCountSeparationSettings>(separationSettings, new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Error });
            }
            catch (Exception)
            {
                //Handles issue when moving from 1.4.x to 1.5.x
                return null;
            }
        }

        public void SetBarcodeSeparationSettings(BarcodeSeparationSettings settings)
        {
            barcodeSeparationSettings = settings;
        }

        public void SetBlankPageSeparationSettings(BlankPageSeparationSettings settings)
        {
            blankPageSeparationSettings = settings;
        }

        public void SetPageCountSeparationSettings(PageCountSeparationSettings settings)
        {
            pageCountSeparationSettings = settings;
        }

        public void SetBarcodePopulationSettings(BarcodePopulationSettings settings)
        {
            barcodePopulationSettings = settings;
        }

        public void SetBarcodePageRemovalSettings(BarcodePageRemovalSettings settings)
        {
            barcodePageRemovalSettings = settings;
        }

        public SeparationAction GetRequiredSeparations(List<DetectedBarcode> detectedBarcodes, IImage image, string batchName, Guid documentId, string documentContentTypeId)
        {
            // The branches exclude each other: once barcodes are detected and barcode rules exist,
            // the blank page and page count checks are skipped for this page, even when no barcode
            // name matches.
            if (detectedBarcodes != null && detectedBarcodes.Count > 0 && barcodeSeparationSettings?.Settings != null && barcodeSeparationSettings.Settings.Count > 0)
            {
                List<string> detectedBarcodeNames = FilterDetectedBarcodesByContentTypeId(detectedBarcodes, documentContentTypeId).Select(fdb => fdb.Name).ToList();

                //There could be multiple detected barcodes per page with the same barcode name, in this case, we separate on the last one we find.
                var lastMatchingBarcodeSeparationSetting = barcodeSeparationSettings.Settings.LastOrDefault(p => detectedBarcodeNames.Contains(p.BarcodeName));
                // LastOrDefault walks the rules in their configured order, so the later rule wins.
                // Example: with rules A then B and a page carrying barcodes B and A, B's
                // ContentTypeId is returned.
                if (lastMatchingBarcodeSeparationSetting != null)
                {
                    return new SeparationAction { ContentTypeId = lastMatchingBarcodeSeparationSetting.ContentTypeId };
                }
            }
            else if (blankPageSeparationSettings != null)
            {
                // A page under BlankPageBytesThreshold returns an action with RequiresRemoval set
                // and no ContentTypeId.
                if (ThresholdUtility.IsBelowThreshold(image, blankPageSeparationSettings.BlankPageBytesThreshold, true, false))
                {
                    return new SeparationAction { RequiresRemoval = true };
                }
            }
            else if (RequiresPageCountSeparation(batchName, documentId)) //This is done with an else if here because it requires going and getting the document
            {
                var document = _batchProcessor.GetDocument(batchName, documentId);
                // Example: with PagesPerDocument 3, a document already holding 3 pages, or more,
                // gets a plain SeparationAction with no content type.
                if (document?.Pages != null && document.Pages.Count >= pageCountSeparationSettings.PagesPerDocument)
                {
                    return new SeparationAction();
                }
            }

            // Null means no rule called for separation on this page.
            return null;
        }

        public bool RequiresPageCountSeparation(string batchName, Guid documentId)
        {
            // Null settings, a missing document or a document with no Pages list all give false.
            if (pageCountSeparationSettings != null)
            {
                var document = _batchProcessor.GetDocument(batchName, documentId);
                if (document?.Pages != null && document.Pages.Count >= pageCountSeparationSettings.PagesPerDocument)
                {
                    return true;
                }
            }
            return false;
        }

        public Dictionary<PropertyType, List<PopulationMetadataField>> GetFieldPopulations(List<DetectedBarcode> detectedBarcodes, string documentContentTypeId)
        {
            // An empty dictionary, never null, is returned when no rule applies.
            var fieldPopulations = new Dictionary<PropertyType, List<PopulationMetadataField>>();

            if (detectedBarcodes != null && detectedBarcodes.Count > 0 && barcodePopulationSettings?.Settings != null && barcodePopulationSettings.Settings.Count > 0)
            {
                List<DetectedBarcode> workingDetectedBarcodes = FilterDetectedBarcodesByContentTypeId(detectedBarcodes, documentContentTypeId);

                foreach (var setting in barcodePopulationSettings.Settings)
                {
                    var matchingDetectedBarcodes = workingDetectedBarcodes.Where(db => db.Name == setting.BarcodeName);

                    // When several detected barcodes share the rule's name, only the first one's
                    // value is used, so each matching rule adds exactly one field.
                    if (matchingDetectedBarcodes.Any())
                    {
                        //Use specified field value, if none specified, use the value from the detected barcode
                        var fieldValue = !string.IsNullOrWhiteSpace(setting.FieldValue) ? setting.FieldValue : matchingDetectedBarcodes.First().Value;
                        var populationMetadataField = new PopulationMetadataField(new MetadataField(setting.FieldName, fieldValue, false), setting.Lock);
                        // Fields are grouped by FieldType and keep their configured order within
                        // each list; two rules for the same field both add an entry.
                        if (!fieldPopulations.ContainsKey(setting.FieldType))
                        {
                            fieldPopulations.Add(setting.FieldType, new List<PopulationMetadataField> { populationMetadataField });
                        }
                        else
                        {
                            fieldPopulations[setting.FieldType].Add(populationMetadataField);
                        }
                    }
                }
            }

            return fieldPopulations;
        }

        public bool PageRemovalRequired(List<DetectedBarcode> detectedBarcodes, string documentContentTypeId)
        {
            if (detectedBarcodes != null && detectedBarcodes.Count > 0 && barcodePageRemovalSettings?.Settings != null && barcodePageRemovalSettings.Settings.Count > 0)
            {
                var detectedBarcodeNames = FilterDetectedBarcodesByContentTypeId(detectedBarcodes, documentContentTypeId)
                                            .Select(fdb => fdb.Name)
                                            .ToList();

                // A single matching rule is enough to remove the page.
                return barcodePageRemovalSettings.Settings.Any(pr => detectedBarcodeNames.Contains(pr.BarcodeName));
            }

            return false;
        }

        /// <summary>
        /// Barcodes whose ContentTypeId is the empty Guid apply to every document. Others apply
        /// only when the Guid's ToString text equals documentContentTypeId, so that id must be in
        /// Guid.ToString's default form.
        /// </summary>
        private List<DetectedBarcode> FilterDetectedBarcodesByContentTypeId(List<DetectedBarcode> detectedBarcodes, string documentContentTypeId)
        {
            //Only return detected barcodes that don't specify a content type id or match the required documents content type id
            return detectedBarcodes.Where(db => (db.ContentTypeId == null || db.ContentTypeId == Guid.Empty || db.ContentTypeId.ToString() == documentContentTypeId)).ToList();
        }
    }
}

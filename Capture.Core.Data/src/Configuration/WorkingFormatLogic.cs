/*
 * Creates, reads, partially changes and stores the working format of a batch, which holds TIFF
 * conversion, Outlook conversion and file-handling settings. The class attribute exposes it as
 * PowerShell and Web API commands. The format is kept as JSON in batch metadata under the
 * "System"/"WorkingFormat" entry: Set serialises and writes it through BatchMetadataLogic.Set, and
 * Get reads it through BatchMetadataLogic.Read and deserialises it. New only builds an object in
 * memory and stores nothing, so its result has to be passed to Set. Update calls Get, overlays the
 * supplied values and then calls Set, so the batch must already have a format.
 */
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.WorkingFormat;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.WorkItems;
using Newtonsoft.Json;
using System;
using Required = ApiGenerator.Contracts.GenerationAttributes.Parameter.Required;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// Functions on working format
    /// </summary>
    [GenerateApi(new[] { ApiTarget.PowerShell, ApiTarget.WebApi })]
    public class WorkingFormatLogic
    {
        // Builds an unsaved WorkingFormat from the arguments. The two ParamSet attributes put
        // bitonal and color compression in separate parameter sets, and the compression that is
        // not supplied is left null in the TIFF options.
        [ApiMethod(Verb = "New", Noun = "WorkingFormat")]
        public static ApiReturn<WorkingFormat> New([SessionInject]ApiParameter<ICluster> cluster, 
            [Required]ApiParameter<int> bitDepth,
            [Required]ApiParameter<int> dpi,
            [Required]ApiParameter<bool> errorUnsupportedFileTypes,
            [Required]
            [ParamSet("Bitonal")] ApiParameter<BitonalCompression?> bitonalCompression = null,
            [Required]
            [ParamSet("Color")] ApiParameter<ColorCompression?> colorCompression = null,
            ApiParameter<OutlookConversion?> outlookConversion = null,
            ApiParameter<bool> useOriginalFiles = null,
            ApiParameter<bool?> errorMissingAttachments = null,
            ApiParameter<bool> trusted = null,
            ApiParameter<int> jpgCompression = null)
        {
            var ret = new ApiReturn<WorkingFormat>();

            var cl = (Cluster)cluster.GetValueForParameter();
            // The arguments passed to GetValueForParameter are the fallbacks: bit depth and DPI
            // fall back to 0, errorUnsupportedFileTypes to true, and jpgCompression to 50.
            var bitDepthValue = bitDepth.GetValueForParameter(0);
            var dpiValue = dpi.GetValueForParameter(0);

            var errorUnsupportedFileTypesValue = errorUnsupportedFileTypes.GetValueForParameter(true);

            var bitonalCompressionValue = bitonalCompression.GetValueForParameter(null);
            var colorCompressionValue = colorCompression.GetValueForParameter(null);
            var outlookConversionValue = outlookConversion.GetValueForParameter(null);
            var useOriginalFilesValue = useOriginalFiles.GetValueForParameter();
            var errorMissingAttachmentsValue = errorMissingAttachments.GetValueForParameter(null);
            var trustedValue = trusted.GetValueForParameter();
            var jpgCompressionValue = jpgCompression.GetValueForParameter(50);

            // Outlook options exist only when a conversion is given. In that case an unset
            // errorMissingAttachments becomes false; with no conversion, errorMissingAttachments
            // is dropped entirely.
            var workingFormat = new WorkingFormat()
            {
                _TiffOptions = new TiffOptions()
                {
                    _ColorCompression = colorCompressionValue,
                    _BitonalCompression = bitonalCompressionValue,
                    _Bitdepth = bitDepthValue,
                    _Dpi = dpiValue,
                    _JPGCompression = jpgCompressionValue
                },
                _OutlookOptions = outlookConversionValue == null
                    ? null
                    : new OutlookOptions
                    {
                        _OutlookConversion = outlookConversionValue,
                        ErrorMissingAttachments = errorMissingAttachmentsValue.HasValue ? errorMissingAttachmentsValue.Value : false,
                    },
                ErrorUnsupportedFileType = errorUnsupportedFileTypesValue,
                Trusted = trustedValue,
                UseOriginalFiles = useOriginalFilesValue
            };

            ret.Payload = workingFormat;

            return ret;
        }

        // Loads and deserialises the stored format. A null read result or blank JSON throws an
        // exception instead of adding an error to the returned object.
        [ApiMethod(Verb = "Get", Noun = "WorkingFormat")]
        [DefaultParamSet(ParamSet="None")]
        public static ApiReturn<WorkingFormat> Get([SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline][Required]ApiParameter<Batch> batch)
        {
            var readRet = BatchMetadataLogic.Read((Cluster)cluster.Payload,
                batch.Payload,
                "System",
                "WorkingFormat");

            if (readRet == null || string.IsNullOrWhiteSpace(readRet.Payload))
                throw new Exception("Working format not configured for batch");

            return new ApiReturn<WorkingFormat>(JsonConvert.DeserializeObject<WorkingFormat>(readRet.Payload));
        }

        // Works as read-modify-write. Each nullable argument left null keeps its stored value. For
        // example, with a stored DPI of 300 and bit depth of 1, passing only dpi=200 gives DPI 200
        // and bit depth 1, and every other setting is unchanged.
        [ApiMethod(Verb="Update", Noun="WorkingFormat")]
        public static ApiReturn Update([SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline][Required]ApiParameter<Batch> batch,
            ApiParameter<int?> bitDepth = null,
            ApiParameter<int?> dpi = null,
            ApiParameter<bool?> errorUnsupportedFileTypes = null,
            [ParamSet("Bitonal")] ApiParameter<BitonalCompression?> bitonalCompression = null,
            [ParamSet("Color")] ApiParameter<ColorCompression?> colorCompression = null,
            ApiParameter<OutlookConversion?> outlookConversion = null,
            ApiParameter<bool?> useOriginalFiles = null,
            ApiParameter<bool?> errorMissingAttachments = null,
            ApiParameter<bool?> trusted = null,
            ApiParameter<int?> jpgCompression = null)
        {
            var ret = new ApiReturn();
            var cl = (Cluster)cluster.GetValueForParameter();
            var b = batch.GetValueForParameter();
            var bitDepthValue = bitDepth.GetValueForParameter();
            var dpiValue = dpi.GetValueForParameter();

            var errorUnsupportedFileTypesValue = errorUnsupportedFileTypes.GetValueForParameter();

            var bitonalCompressionValue = bitonalCompression.GetValueForParameter();
            var colorCompressionValue = colorCompression.GetValueForParameter();
            var outlookConversionValue = outlookConversion.GetValueForParameter();
            var useOriginalFilesValue = useOriginalFiles.GetValueForParameter();
            var errorMissingAttachmentsValue = errorMissingAttachments.GetValueForParameter();
            var trustedValue = trusted.GetValueForParameter();
            var jpgCompressionValue = jpgCompression.GetValueForParameter();

            var workingFormatRet = WorkingFormatLogic.Get(cl, b);
            // Records from the read are copied into this result before any early return, so the
            // caller sees them on every path.
            ret.AppendOutputRecords(workingFormatRet.OutputRecords);

            if (workingFormatRet.HasErrors())
                return ret;

            if (workingFormatRet.Payload == null)
            {
                ret.AddError(new Exception("Unable to find the batch in the system."));
                return ret;
            }

            var newWorkingFormat = workingFormatRet.Payload;

            newWorkingFormat.TiffOptions.Bitdepth = bitDepthValue.HasValue ? bitDepthValue.Value : newWorkingFormat.TiffOptions.Bitdepth;
            newWorkingFormat.TiffOptions.DPI = dpiValue.HasValue ? dpiValue.Value : newWorkingFormat.TiffOptions.DPI;
            newWorkingFormat.TiffOptions.JPGCompression = jpgCompressionValue.HasValue ? jpgCompressionValue.Value : newWorkingFormat.TiffOptions.JPGCompression;
            newWorkingFormat.UseOriginalFiles = useOriginalFilesValue.HasValue ? useOriginalFilesValue.Value : newWorkingFormat.UseOriginalFiles;
            newWorkingFormat.ErrorUnsupportedFileType = errorUnsupportedFileTypesValue.HasValue ? errorUnsupportedFileTypesValue.Value : newWorkingFormat.ErrorUnsupportedFileType;

            // This keeps bitonal and color compression mutually exclusive by clearing the other
            // one. If both are passed, bitonal wins and color is ignored; if neither is passed,
            // both keep their stored values.
            if (bitonalCompressionValue.HasValue)
            {
                newWorkingFormat.TiffOptions.BitonalCompression = bitonalCompressionValue;
                newWorkingFormat.TiffOptions.ColorCompression = null;
            }
            else if (colorCompressionValue.HasValue)
            {
                newWorkingFormat.TiffOptions.ColorCompression = colorCompressionValue; ;
                newWorkingFormat.TiffOptions.BitonalCompression = null;
            }

            // A new conversion replaces the whole Outlook options object, so a stored
            // ErrorMissingAttachments is not kept and becomes false unless passed again. Without a
            // conversion, errorMissingAttachments only changes existing options and is ignored
            // when the format has none.
            if (outlookConversionValue.HasValue)
            {
                newWorkingFormat.OutlookOptions = new OutlookOptions()
                {
                    _OutlookConversion = outlookConversionValue,
                    ErrorMissingAttachments = errorMissingAttachmentsValue.HasValue ? errorMissingAttachmentsValue.Value : false,
                };
            }
            else if (errorMissingAttachmentsValue.HasValue && newWorkingFormat.OutlookOptions != null)
            {
                newWorkingFormat.OutlookOptions.ErrorMissingAttachments = errorMissingAttachmentsValue.Value;
            }

            if (trustedValue.HasValue)
                newWorkingFormat.Trusted = trustedValue.Value;

            // No JSON text is supplied, so Set takes its object path and serialises the merged
            // format.
            WorkingFormatLogic.Set(cluster, batch, newWorkingFormat, new ApiParameter<string>());

            return ret;
        }

        // Writes a working format to the batch metadata entry that Get reads, replacing what is
        // stored there.
        [ApiMethod(Verb = "Set", Noun = "WorkingFormat")]
        public static ApiReturn Set([SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline]ApiParameter<Batch> batch,
            [Pipeline]
            [ParamSet("ByObject")] ApiParameter<WorkingFormat> workingFormat,
            [ParamSet("BySerializedStringJson")] ApiParameter<string> workingFormatJson)
        {

            ApiReturn ret = new ApiReturn();
            var c = (Cluster)cluster.Payload;
            var b = (Batch)batch.Payload;

            string wf;

            // Non-blank JSON text takes precedence over the object and is stored as given, without
            // parsing. Otherwise the object is serialised with Json.NET.
            if (!workingFormatJson.HasValue || string.IsNullOrWhiteSpace(workingFormatJson.Payload))
                wf = JsonConvert.SerializeObject(workingFormat.Payload);
            else
                wf = workingFormatJson.Payload;

            BatchMetadataLogic.Set(c, b, null, "System", "WorkingFormat", wf);
            return ret;
        }
    }
}

/*
 * Exposes batch metadata, a two-level map from a class key to key/value strings, as add, read,
 * get, set, remove and copy operations, each marked with a verb and noun for PowerShell API
 * generation. The writing methods share one path: unwrap each ApiParameter with a fallback,
 * collect validation errors, resolve the batch from its id when one is given, convert it with
 * ConvertToIBatch, edit the converted batch's Metadata and pass it back through Batch.Replace.
 * Failures are reported as errors on the returned ApiReturn rather than thrown, except in Read,
 * which has no catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;

namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// All members are static, so the class keeps no state between calls and each call resolves its
    /// batch again.
    /// </summary>
    [GenerateApi(new[] { ApiTarget.PowerShell })]
    public class BatchMetadataLogic
    {
        /// <summary>
        /// Add metadata tag to batch
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "BatchMetadata")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<Api.WorkItems.Batch> Add([SessionInject] ApiParameter<ICluster> cluster, [ParamSet("ByObject")] [Pipeline] ApiParameter<Api.WorkItems.Batch> batch, [ParamSet("ById")] [Pipeline] ApiParameter<Guid?> batchId, ApiParameter<string> classKey, ApiParameter<string> key, ApiParameter<string> value)
        {
            // Errors and output records accumulate on this object, and every exit path returns it,
            // so callers check HasErrors instead of catching exceptions.
            var toReturn = new ApiReturn<Api.WorkItems.Batch>();

            try
            {
                // Each value is read with a fallback: null for the cluster, batch and id, an empty
                // string for classKey, key and value.
                var clusterPtr = cluster.GetApiParameterValue(null);
                var batchPtr = batch.GetApiParameterValue(null);
                var batchIdPtr = batchId.GetApiParameterValue(null);
                var classKeyPtr = classKey.GetApiParameterValue("");
                var keyPtr = key.GetApiParameterValue("");
                var valuePtr = value.GetApiParameterValue("");

                if (clusterPtr == null)
                    toReturn.AddError(new ArgumentNullException("cluster"));
                // Both checks run before the early return, so a caller missing both the cluster
                // and the batch gets both errors together.
                if (batchPtr == null && batchIdPtr == null)
                    toReturn.AddError(new ArgumentException("Batch object or Batch Id required"));

                if (toReturn.HasErrors())
                    return toReturn;

                // When an id is supplied it takes precedence over any batch object, because the
                // fetched batch overwrites batchPtr.
                if (batchIdPtr != null)
                {
                    // Here the cluster is cast to the concrete Configuration.Cluster and the
                    // unwrapped id is passed, while Get, Set and Remove pass the ApiParameter
                    // wrappers themselves.
                    var result = BatchLogic.Get((Configuration.Cluster)clusterPtr, batchIdPtr);

                    // Output records from the lookup are forwarded before its errors are checked,
                    // so the caller receives them even when the lookup fails.
                    toReturn.AppendOutputRecords(result.OutputRecords);

                    if (result.HasErrors())
                        return toReturn;

                    // A null payload, an empty one or a null first element all count as not found;
                    // if several batches come back, only the first is used.
                    if (result.Payload == null || result.Payload.FirstOrDefault() == null)
                    {
                        toReturn.AddError(new ArgumentException(string.Format("Could not find a batch with id {0}", batchIdPtr)));
                        return toReturn;
                    }

                    batchPtr = result.Payload.FirstOrDefault();
                }

                // The _ReadOnly flag is checked before any conversion or edit, and an exception
                // thrown here lands in the catch below.
                Logic.ThrowIfReadonly(batchPtr._ReadOnly);
                // Edits go to the converted Batch, not to the API object; if ConvertToIBatch
                // yields some other IBatch, the cast throws and is reported as an error.
                var og = (Batch)Api.WorkItems.Batch.ConvertToIBatch(clusterPtr, batchPtr);
                // Writes through the class indexer and then the key indexer, so an existing value
                // under the same class and key is overwritten; Set performs the identical steps.
                og.Metadata[classKeyPtr][keyPtr] = valuePtr;
                Api.WorkItems.Batch.Replace(og, batchPtr);
                // The payload is the API object handed to Replace, not the converted og.
                toReturn.Payload = batchPtr;

            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast or read-only check, becomes an error on
                // the result instead of propagating.
                toReturn.AddError(ex);
            }

            return toReturn;
        }

        /// <summary>
        /// Read a single metadata value from a batch
        /// </summary>
        [ApiMethod(Verb = "Read", Noun = "BatchMetadata")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<string> Read([SessionInject] Configuration.Cluster cluster, [Pipeline] [Required] ApiParameter<Api.WorkItems.Batch> batch, ApiParameter<string> classKey, ApiParameter<string> key)
        {
            var toReturn = new ApiReturn<string>();

            var batchPtr = batch.GetApiParameterValue(null);
            var classKeyPtr = classKey.GetApiParameterValue("");
            var keyPtr = key.GetApiParameterValue("");

            // Both levels are checked with ContainsKey before indexing, so a missing class or key
            // leaves Payload unset rather than raising; this reads the API object's Metadata
            // directly, without ConvertToIBatch.
            if (batchPtr.Metadata.ContainsKey(classKeyPtr) && batchPtr.Metadata[classKeyPtr].ContainsKey(keyPtr))
            {
                toReturn.Payload = batchPtr.Metadata[classKeyPtr][keyPtr];
                return toReturn;

            }

            // Reached when the class or key is absent, returning neither a payload nor an error.
            return toReturn;

        }

        /// <summary>
        /// Plural read version to allow for more advanced searching
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "BatchMetadata")]
        public static ApiReturn<IDictionary<string, IDictionary<string, string>>> Get([SessionInject] ApiParameter<ICluster> cluster, [ParamSet("ByObject")] [Pipeline] ApiParameter<Api.WorkItems.Batch> batch, [ParamSet("ById")] [Pipeline] ApiParameter<Guid?> batchId, ApiParameter<string> classKey, ApiParameter<string> key)
        {
            // Returns a filtered copy of the class map instead of a single value, so one call can
            // fetch one key, one class or everything.
            var toReturn = new ApiReturn<IDictionary<string, IDictionary<string, string>>>();

            try
            {
                var clusterPtr = cluster.GetApiParameterValue(null);
                var batchPtr = batch.GetApiParameterValue(null);
                var batchIdGuidPtr = batchId.GetApiParameterValue(null);
                var classKeyPtr = classKey.GetApiParameterValue("");
                var keyPtr = key.GetApiParameterValue("");

                if (clusterPtr == null)
                    toReturn.AddError(new ArgumentNullException("cluster"));
                if (batchPtr == null && batchIdGuidPtr == null)
                    toReturn.AddError(new ArgumentException("Batch object or Batch Id required"));

                if (toReturn.HasErrors())
                    return toReturn;

                if (batchIdGuidPtr != null)
                {
                    // The id path passes the cluster and id wrappers straight through rather than
                    // their unwrapped values.
                    var result = BatchLogic.Get(cluster, batchId);

                    toReturn.AppendOutputRecords(result.OutputRecords);

                    if (result.HasErrors())
                        return toReturn;

                    if (result.Payload == null || result.Payload.FirstOrDefault() == null)
                    {
                        toReturn.AddError(new ArgumentException(string.Format("Could not find a batch with id {0}", batchIdGuidPtr)));
                        return toReturn;
                    }

                    batchPtr = result.Payload.FirstOrDefault();
                }

                // A class is kept when classKey is empty or equals it after ToLower on both sides,
                // and, when key is non-empty, only if the class holds a key that matches the same
                // way; a kept class carries its whole key map when key is empty, otherwise a new
                // map holding just the matching entries with an OrdinalIgnoreCase comparer.
                var toReturnDict = ((Batch)Api.WorkItems.Batch.ConvertToIBatch(clusterPtr, batchPtr)).Metadata.Items
                    .Where(d => (String.IsNullOrEmpty(classKeyPtr) || d.Key.ToLower() == classKeyPtr.ToLower()) && (String.IsNullOrEmpty(keyPtr) || d.Value.Any(s => s.Key.ToLower() == keyPtr.ToLower())))
                    .ToDictionary(d => d.Key, d => String.IsNullOrEmpty(keyPtr) ? d.Value : d.Value
                        .Where(s => s.Key.ToLower() == keyPtr.ToLower())
                        .ToDictionary(s => s.Key, s => s.Value, StringComparer.OrdinalIgnoreCase));

                // Example: metadata {Scan: {Dpi: 300, Mode: Color}, Ocr: {Lang: en}} with no
                // classKey and key "dpi" gives {Scan: {Dpi: 300}}; classKey "OCR" with no key
                // gives {Ocr: {Lang: en}}; with both empty, every class is returned.
                toReturn.Payload = toReturnDict;

            }
            catch (Exception ex)
            {
                // Errors from conversion or filtering leave Payload unset and are reported here.
                toReturn.AddError(ex);
            }

            return toReturn;

        }

        /// <summary>
        /// Sets a value within the Batch Metadata.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "BatchMetadata")]
        public static ApiReturn<Api.WorkItems.Batch> Set([SessionInject] ApiParameter<ICluster> cluster, [ParamSet("ByObject")] [Pipeline] ApiParameter<Api.WorkItems.Batch> batch, [ParamSet("ById")] [Pipeline] ApiParameter<Guid?> batchId, ApiParameter<string> classKey, ApiParameter<string> key, ApiParameter<string> value)
        {
            var toReturn = new ApiReturn<Api.WorkItems.Batch>();

            try
            {
                var clusterPtr = cluster.GetApiParameterValue(null);
                var batchPtr = batch.GetApiParameterValue(null);
                var batchIdGuidPtr = batchId.GetApiParameterValue(null);
                var classKeyPtr = classKey.GetApiParameterValue("");
                var keyPtr = key.GetApiParameterValue("");
                var valuePtr = value.GetApiParameterValue("");

                if (clusterPtr == null)
                    toReturn.AddError(new ArgumentNullException("cluster"));
                if (batchPtr == null && batchIdGuidPtr == null)
                    toReturn.AddError(new ArgumentException("Batch object or Batch Id required"));

                if (toReturn.HasErrors())
                    return toReturn;

                if (batchIdGuidPtr != null)
                {
                    // Set differs from Add only in this lookup, which takes the ApiParameter
                    // wrappers rather than the cast cluster and unwrapped id.
                    var result = BatchLogic.Get(cluster, batchId);

                    toReturn.AppendOutputRecords(result.OutputRecords);

                    if (result.HasErrors())
                        return toReturn;

                    if (result.Payload == null || result.Payload.FirstOrDefault() == null)
                    {
                        toReturn.AddError(new ArgumentException(string.Format("Could not find a batch with id {0}", batchIdGuidPtr)));
                        return toReturn;
                    }

                    batchPtr = result.Payload.FirstOrDefault();
                }

                // The destination batch must pass the read-only check before the value is written.
                Logic.ThrowIfReadonly(batchPtr._ReadOnly);
                var og = (Batch)Api.WorkItems.Batch.ConvertToIBatch(clusterPtr, batchPtr);
                // The same class and key always map to one value, so repeated Set calls keep only
                // the last value.
                og.Metadata[classKeyPtr][keyPtr] = valuePtr;
                Api.WorkItems.Batch.Replace(og, batchPtr);
                toReturn.Payload = batchPtr;

            }
            catch (Exception ex)
            {
                toReturn.AddError(ex);
            }

            return toReturn;

        }

        /// <summary>
        /// Removes a key, or the whole classKey when no key is given
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "BatchMetadata")]
        public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster, [ParamSet("ByObject")] [Pipeline] ApiParameter<Api.WorkItems.Batch> batch, [ParamSet("ById")] [Pipeline] ApiParameter<Guid?> batchId, ApiParameter<string> classKey, ApiParameter<string> key)
        {

            // Non-generic result: a successful removal returns no batch, only output records and
            // errors.
            var toReturn = new ApiReturn();

            try
            {
                var clusterPtr = cluster.GetApiParameterValue(null);
                var batchPtr = batch.GetApiParameterValue(null);
                var batchIdGuidPtr = batchId.GetApiParameterValue(null);
                var classKeyPtr = classKey.GetApiParameterValue("");
                var keyPtr = key.GetApiParameterValue("");

                if (clusterPtr == null)
                    toReturn.AddError(new ArgumentNullException("cluster"));
                if (batchPtr == null && batchIdGuidPtr == null)
                    toReturn.AddError(new ArgumentException("Batch object or Batch Id required"));

                if (toReturn.HasErrors())
                    return toReturn;

                if (batchIdGuidPtr != null)
                {
                    var result = BatchLogic.Get(cluster, batchId);

                    toReturn.AppendOutputRecords(result.OutputRecords);

                    if (result.HasErrors())
                        return toReturn;

                    if (result.Payload == null || result.Payload.FirstOrDefault() == null)
                    {
                        toReturn.AddError(new ArgumentException(string.Format("Could not find a batch with id {0}", batchIdGuidPtr)));
                        return toReturn;
                    }

                    batchPtr = result.Payload.FirstOrDefault();
                }

                // Checked before the removal branch, so a read-only batch loses neither a key nor
                // a class.
                Logic.ThrowIfReadonly(batchPtr._ReadOnly);
                var og = (Batch)Api.WorkItems.Batch.ConvertToIBatch(clusterPtr, batchPtr);
                // An empty or omitted key drops the whole class from Metadata.Items; otherwise
                // only that key is removed from the class map, for example classKey Scan with key
                // Dpi leaves Mode in Scan, while classKey Scan alone removes Scan entirely.
                if (string.IsNullOrEmpty(keyPtr))
                    og.Metadata.Items.Remove(classKeyPtr);
                else
                    og.Metadata[classKeyPtr].Remove(keyPtr);



                // The edited batch is still pushed back through Replace even though no batch is
                // returned.
                Api.WorkItems.Batch.Replace(og, batchPtr);

            }
            catch (Exception ex)
            {
                toReturn.AddError(ex);
            }

            return toReturn;

        }

        /// <summary>
        /// Copy Batchmetadata from batch to another without overwriting the DestBatch
        /// </summary>
        [ApiMethod(Verb = "Copy", Noun = "BatchMetadata")]
        public static ApiReturn<Api.WorkItems.Batch> Copy([SessionInject] ApiParameter<ICluster> cluster, [ParamSet("ByObject")] [Pipeline] ApiParameter<Api.WorkItems.Batch> toBatch, [ParamSet("ByObject")] [Pipeline] ApiParameter<Api.WorkItems.Batch> fromBatch, [ParamSet("ById")] [Pipeline] ApiParameter<Guid?> toBatchId, [ParamSet("ById")] [Pipeline] ApiParameter<Guid?> fromBatchId)
        {
            // Source and destination are each resolved on their own, either from an object or from
            // an id.
            var toReturn = new ApiReturn<Api.WorkItems.Batch>();

            try
            {
                var clusterPtr = cluster.GetApiParameterValue(null);
                var toBatchPtr = toBatch.GetApiParameterValue(null);
                var toBatchIdPtr = toBatchId.GetApiParameterValue(null);
                var fromBatchPtr = fromBatch.GetApiParameterValue(null);
                var fromBatchIdPtr = fromBatchId.GetApiParameterValue(null);
              
                if (clusterPtr == null)
                    toReturn.AddError(new ArgumentNullException("cluster"));
                // Missing batches are reported as ArgumentNullException with the parameter name,
                // unlike the ArgumentException used by the other methods.
                if (toBatchPtr == null && toBatchIdPtr == null)
                    toReturn.AddError(new ArgumentNullException("toBatch"));
                if (fromBatchPtr == null && fromBatchIdPtr == null)
                    toReturn.AddError(new ArgumentNullException("fromBatch"));

                if (toReturn.HasErrors())
                    return toReturn;

                // The destination is resolved first, so a failed destination lookup returns before
                // the source is fetched.
                if (toBatchIdPtr != null)
                {
                    var toResult = BatchLogic.Get(cluster, toBatchIdPtr);

                    toReturn.AppendOutputRecords(toResult.OutputRecords);

                    if (toResult.HasErrors())
                        return toReturn;

                    if (toResult.Payload == null || toResult.Payload.FirstOrDefault() == null)
                    {
                        toReturn.AddError(new ArgumentException(string.Format("Could not find a batch with id {0}", toBatchIdPtr)));
                        return toReturn;
                    }

                    toBatchPtr = toResult.Payload.FirstOrDefault();
                }

                if (fromBatchIdPtr != null)
                {
                    var fromResult = BatchLogic.Get(cluster, fromBatchIdPtr);

                    toReturn.AppendOutputRecords(fromResult.OutputRecords);

                    if (fromResult.HasErrors())
                        return toReturn;

                    if (fromResult.Payload == null || fromResult.Payload.FirstOrDefault() == null)
                    {
                        toReturn.AddError(new ArgumentException(string.Format("Could not find a batch with id {0}", fromBatchIdPtr)));
                        return toReturn;
                    }

                    fromBatchPtr = fromResult.Payload.FirstOrDefault();
                }

                // Only the destination's _ReadOnly flag is checked; the source is read but never
                // changed.
                Logic.ThrowIfReadonly(toBatchPtr._ReadOnly);
                var og = (Batch)Api.WorkItems.Batch.ConvertToIBatch(clusterPtr, toBatchPtr);
                // The source is read from the API object's Metadata directly, and each of its
                // class/key pairs is written into the destination, so a key present in both ends
                // with the source value while destination keys absent from the source stay, for
                // example destination {Scan: {Dpi: 200, Mode: Gray}} with source {Scan: {Dpi:
                // 300}} gives {Scan: {Dpi: 300, Mode: Gray}}.
                foreach (var fromClass in fromBatchPtr.Metadata)
                {
                    foreach (var fromKey in fromClass.Value)
                    {
                        og.Metadata[fromClass.Key][fromKey.Key] = fromKey.Value;
                    }
                }
                Api.WorkItems.Batch.Replace(og, toBatchPtr);
                // As in Add, the payload is the destination API object passed to Replace.
                toReturn.Payload = toBatchPtr;

            }
            catch (Exception ex)
            {
                // Any failure during the copy is reported here; pairs already written to og are
                // not pushed back, because Replace sits above and is skipped.
                toReturn.AddError(ex);
            }

            return toReturn;

        }
    }
}

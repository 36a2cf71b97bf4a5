/*
 * Exposes document metadata, a two-level map from class key to key to string value, through static
 * operations marked for PowerShell API generation. Every method except Read unwraps its
 * ApiParameter arguments, records each missing cluster or document as an error, and returns before
 * touching data. In those methods, any exception thrown after the checks is caught and added to
 * the ApiReturn instead of propagating. Add, Set, Remove and Copy first call Logic.ThrowIfReadonly
 * on the document they change, then return that same document object as the payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;

using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.Objects;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes;

namespace Capture.Core.Data.WorkItems
{
    [GenerateApi(ApiTarget.PowerShell)]
    public class DocumentMetadataLogic
    {
        /// <summary>
        /// Performs the same write as Set, an indexer assignment, so an existing value under the
        /// same class and key is overwritten rather than rejected.
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "DocumentMetadata")]
        public static ApiReturn<Api.WorkItems.Document> Add(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline] [Required] ApiParameter<Api.WorkItems.Document> document,
            ApiParameter<string> classKey,
            ApiParameter<string> key,
            ApiParameter<string> value)
        {

            ApiReturn<Api.WorkItems.Document> returnValue = new ApiReturn<Api.WorkItems.Document>();

            try
            {
                ICluster i_Cluster = cluster.GetApiParameterValue();
                Api.WorkItems.Document i_Document = document.GetApiParameterValue();
                String i_ClassKey = classKey.GetApiParameterValue("");
                String i_Key = key.GetApiParameterValue("");
                String i_Value = value.GetApiParameterValue("");


                // Both null checks run before the early return, so a caller missing both arguments
                // gets both errors in one result.
                if (i_Cluster == null)
                    returnValue.AddError(new ArgumentNullException("cluster"));
                if (i_Document == null)
                    returnValue.AddError(new ArgumentNullException("document"));

                if (returnValue.HasErrors())
                    return returnValue;

                // Runs before the write so a read-only document is left unchanged; the exception
                // it throws is reported through the catch below.
                Logic.ThrowIfReadonly(i_Document._ReadOnly);
                i_Document._Metadata[i_ClassKey][i_Key] = i_Value;
                returnValue.Payload = i_Document;

            }
            catch (Exception ex)
            {
                // Any failure, including a read-only document, reaches the caller as an error in
                // the result rather than as a thrown exception.
                returnValue.AddError(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the single value stored at classKey/key, reading the public Metadata view rather
        /// than _Metadata; the cluster parameter is not read and there is no try/catch here.
        /// </summary>
        [ApiMethod(Verb = "Read", Noun = "DocumentMetadata")]
        [DefaultParamSet(ParamSet="None")]
        public static ApiReturn<string> Read(
            [SessionInject]Data.Configuration.Cluster cluster,
            [Pipeline] [Required] ApiParameter<Api.WorkItems.Document> document,
            ApiParameter<string> classKey,
            ApiParameter<string> key)
        {
            ApiReturn<string> returnValue = new ApiReturn<string>();
            Api.WorkItems.Document l_Document = document.GetApiParameterValue();
            String l_ClassKey = classKey.GetApiParameterValue("");
            String l_Key = key.GetApiParameterValue("");

            // The class is checked before the inner lookup so that the inner ContainsKey only runs
            // on a class entry that exists. When either is absent, the result comes back with no
            // payload and no error.
            if ((l_Document.Metadata.ContainsKey(l_ClassKey)) &&
                (l_Document.Metadata[l_ClassKey].ContainsKey(l_Key)))
            {
                returnValue.Payload = l_Document.Metadata[l_ClassKey][l_Key];
                return returnValue;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns a new outer dictionary keyed by class, in which an empty classKey or key acts as
        /// a wildcard.
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "DocumentMetadata")]
        public static ApiReturn<IDictionary<string, IDictionary<string, string>>> Get(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline] [Required] ApiParameter<Api.WorkItems.Document> document,
            ApiParameter<string> classKey,
            ApiParameter<string> key)
        {

            ApiReturn<IDictionary<string, IDictionary<string, string>>> returnValue = new ApiReturn<IDictionary<string, IDictionary<string, string>>>();

            try
            {
                ICluster i_Cluster = cluster.GetApiParameterValue();
                Api.WorkItems.Document i_Document = document.GetApiParameterValue();
                String i_ClassKey = classKey.GetApiParameterValue("");
                String i_Key = key.GetApiParameterValue("");


                if (i_Cluster == null)
                    returnValue.AddError(new ArgumentNullException("cluster"));
                if (i_Document == null)
                    returnValue.AddError(new ArgumentNullException("document"));

                if (returnValue.HasErrors())
                    return returnValue;

                // Class names are matched by comparing lower-cased strings, and outer keys keep
                // their original casing. With a key given, only classes that contain it survive,
                // and each is cut down to that one entry in a case-insensitive dictionary. Without
                // a key, each class's entries are passed through whole. Example: with classes
                // Invoice{Total:5, Date:x} and Vendor{Name:y}, an empty classKey and key "total"
                // yield {Invoice:{Total:5}}, and Vendor is dropped because no key matches.
                var ret = i_Document._Metadata.Items.Where(
                    (d) => ((string.IsNullOrEmpty(i_ClassKey) || (d.Key.ToLower() == i_ClassKey.ToLower())) &&
                            (string.IsNullOrEmpty(i_Key) || d.Value.Any(
                                (s) => (s.Key.ToLower() == i_Key.ToLower())))))
                               .ToDictionary((d) => d.Key, (d) => string.IsNullOrEmpty(i_Key) ? d.Value : d.Value
                                   .Where((s) => s.Key.ToLower() == i_Key.ToLower())
                                   .ToDictionary((s) => s.Key, (s) => s.Value, StringComparer.OrdinalIgnoreCase));

                returnValue.Payload = ret;

            }
            catch (Exception ex)
            {
                returnValue.AddError(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Performs the same write as Add: it sets or overwrites the value at classKey/key on a
        /// writable document.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "DocumentMetadata")]
        public static ApiReturn<Api.WorkItems.Document> Set(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline] [Required] ApiParameter<Api.WorkItems.Document> document,
            ApiParameter<string> classKey,
            ApiParameter<string> key,
            ApiParameter<string> value)
        {

            ApiReturn<Api.WorkItems.Document> returnValue = new ApiReturn<Api.WorkItems.Document>();

            try
            {
                ICluster i_Cluster = cluster.GetApiParameterValue();
                Api.WorkItems.Document i_Document = document.GetApiParameterValue();
                String i_ClassKey = classKey.GetApiParameterValue("");
                String i_Key = key.GetApiParameterValue("");
                String i_Value = value.GetApiParameterValue("");


                if (i_Cluster == null)
                    returnValue.AddError(new ArgumentNullException("cluster"));
                if (i_Document == null)
                    returnValue.AddError(new ArgumentNullException("document"));

                if (returnValue.HasErrors())
                    return returnValue;

                Logic.ThrowIfReadonly(i_Document._ReadOnly);
                i_Document._Metadata[i_ClassKey][i_Key] = i_Value;
                returnValue.Payload = i_Document;

            }
            catch (Exception ex)
            {
                returnValue.AddError(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// An empty or missing key removes the whole class entry. Otherwise only that key is
        /// removed, leaving the class entry in place even if it ends up empty.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "DocumentMetadata")]
        public static ApiReturn<Api.WorkItems.Document> Remove(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline] [Required] ApiParameter<Api.WorkItems.Document> document,
            ApiParameter<string> classKey,
            ApiParameter<string> key)
        {

            ApiReturn<Api.WorkItems.Document> returnValue = new ApiReturn<Api.WorkItems.Document>();

            try
            {
                ICluster i_Cluster = cluster.GetApiParameterValue();
                Api.WorkItems.Document i_Document = document.GetApiParameterValue();
                String i_ClassKey = classKey.GetApiParameterValue("");
                String i_Key = key.GetApiParameterValue("");

                if (i_Cluster == null)
                    returnValue.AddError(new ArgumentNullException("cluster"));
                if (i_Document == null)
                    returnValue.AddError(new ArgumentNullException("document"));

                if (returnValue.HasErrors())
                    return returnValue;

                Logic.ThrowIfReadonly(i_Document._ReadOnly);
                if (string.IsNullOrEmpty(i_Key))
                {
                    i_Document._Metadata.Items.Remove(i_ClassKey);
                }
                else
                {
                    i_Document._Metadata[i_ClassKey].Remove(i_Key);
                }
                returnValue.Payload = i_Document;

            }
            catch (Exception ex)
            {
                returnValue.AddError(ex);
            }
            return returnValue;
        }

        [ApiMethod(Verb = "Copy", Noun = "DocumentMetadata")]
        public static ApiReturn<Api.WorkItems.Document> Copy(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline] [Required] ApiParameter<Api.WorkItems.Document> toDocument,
            [Pipeline] [Required] ApiParameter<Api.WorkItems.Document> fromDocument)
        {

            ApiReturn<Api.WorkItems.Document> returnValue = new ApiReturn<Api.WorkItems.Document>();

            try
            {
                ICluster i_Cluster = cluster.GetApiParameterValue();
                Api.WorkItems.Document i_ToDocument = toDocument.GetApiParameterValue();
                Api.WorkItems.Document i_FromDocument = fromDocument.GetApiParameterValue();

                if (i_Cluster == null)
                    returnValue.AddError(new ArgumentNullException("cluster"));
                if (i_ToDocument == null)
                    returnValue.AddError(new ArgumentNullException("toDocument"));
                if (i_FromDocument == null)
                    returnValue.AddError(new ArgumentNullException("fromDocument"));
 
                if (returnValue.HasErrors())
                    return returnValue;

                // Only the destination has to be writable; the source is only read, through its
                // public Metadata view.
                Logic.ThrowIfReadonly(i_ToDocument._ReadOnly);

                // Example: a target of {A:{x:1, y:2}} and a source of {A:{y:9}} leave the target
                // as {A:{x:1, y:9}}.
                foreach (var kvparent in i_FromDocument.Metadata)
                {
                    foreach (var kvchild in kvparent.Value)
                    {
                        i_ToDocument._Metadata[kvparent.Key][kvchild.Key] = kvchild.Value;
                    }
                }

                returnValue.Payload = i_ToDocument;

            }
            catch (Exception ex)
            {
                returnValue.AddError(ex);
            }
            return returnValue;
        }
    }
}

/*
 * Exposes static operations that add, read, overwrite and remove entries in a page's two-level
 * metadata, keyed first by a class key and then by a key. Each mutating method unwraps its
 * parameters, runs the read-only check on the page, changes the page's _Metadata in place and
 * returns that same page as its payload. Get builds a filtered copy of the metadata instead.
 */
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Utility;

namespace Capture.Core.Data.WorkItems
{
    [GenerateApi(ApiTarget.Node, ApiTarget.Local)]
    public class PageMetadataLogic
    {
        [ApiMethod(Verb = "Add", Noun = "PageMetadata")]
        public static ApiReturn<Capture.Core.Data.Api.WorkItems.Page> Add([SessionInject] ApiParameter<Capture.Core.Data.Contracts.Configuration.ICluster> cluster,
                                      [Required][Pipeline] ApiParameter<Capture.Core.Data.Api.WorkItems.Page> page,
                                      ApiParameter<string> classKey, ApiParameter<string> key, ApiParameter<string> value)
        {
            var ret = new ApiReturn<Capture.Core.Data.Api.WorkItems.Page>();
            var clusterValue = cluster.GetValue();
            var pageValue = page.GetValue();
            var classKeyValue = classKey.GetValue();
            var keyValue = key.GetValue();
            var valueValue = value.GetValue();

            // The read-only check runs before the write, so a page flagged _readOnly is rejected
            // before its metadata is touched.
            Logic.ThrowIfReadonly(pageValue._readOnly);

            // Add writes through the indexer that takes the class key and the key together,
            // whereas Set first looks up the class entry and then assigns the key inside it.
            pageValue._Metadata[classKeyValue, keyValue] = valueValue;
            ret.Payload = pageValue;
            return ret;
        }

        [ApiMethod(Verb = "Get", Noun = "PageMetadata")]
        public static ApiReturn<IDictionary<string, IDictionary<string, string>>> Get([SessionInject] ApiParameter<Capture.Core.Data.Contracts.Configuration.ICluster> cluster,
      [Required][Pipeline] ApiParameter<Capture.Core.Data.Api.WorkItems.Page> page, ApiParameter<string> classKey = null, ApiParameter<string> key = null)
        {
            var ret = new ApiReturn<IDictionary<string, IDictionary<string, string>>>();

            var pageValue = page.GetValue();
            var classKeyPtr = classKey.GetValue();
            var keyPtr = key.GetValue();

            // Keeps each class entry whose name matches classKey, ignoring case, or every entry
            // when classKey is null or empty, and that also holds the key when one is given. With
            // a key, each kept inner dictionary is narrowed into a new case-insensitive dictionary
            // holding only that key; without one, the inner dictionary is returned as it is.
            // Example: with {"Scan": {"Dpi":"300","Color":"Gray"}}, no classKey and key "dpi", the
            // result is {"Scan": {"Dpi":"300"}}.
            var value = pageValue._Metadata.Items.Where(d => (string.IsNullOrEmpty(classKeyPtr) || d.Key.ToLower() == classKeyPtr.ToLower()) && (string.IsNullOrEmpty(keyPtr) || d.Value.Any(s => s.Key.ToLower() == keyPtr.ToLower()))).ToDictionary(d => d.Key, d => string.IsNullOrEmpty(keyPtr) ? d.Value : (IDictionary<string, string>)d.Value.Where(s => s.Key.ToLower() == keyPtr.ToLower()).ToDictionary(s => s.Key, s => s.Value, System.StringComparer.OrdinalIgnoreCase));
            
            ret.Payload = value;
            return ret;
        }

        /// <summary>
        /// Sets the metadata of an item to a value
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "PageMetadata")]
        public static ApiReturn<Capture.Core.Data.Api.WorkItems.Page> Set([SessionInject] ApiParameter<Capture.Core.Data.Contracts.Configuration.ICluster> cluster,
            [Required][Pipeline] ApiParameter<Capture.Core.Data.Api.WorkItems.Page> page,
            [Required] ApiParameter<string> classKey = null,
            [Required] ApiParameter<string> key = null,
            [Required] ApiParameter<string> value = null
            )
        {
            var ret = new ApiReturn<Capture.Core.Data.Api.WorkItems.Page>();
            var pageValue = page.GetValue();
            var classKeyValue = classKey.GetValue();
            var keyValue = key.GetValue();
            var valueValue = value.GetValue();

            Logic.ThrowIfReadonly(pageValue._readOnly);

            // Looks up the class entry first and then sets the key within that entry's dictionary.
            pageValue._Metadata[classKeyValue][keyValue] = valueValue;

            ret.Payload = pageValue;
            return ret;
        }

        /// <summary>
        /// Removes metadata from an item
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "PageMetadata")]
        public static ApiReturn<Capture.Core.Data.Api.WorkItems.Page> Remove([SessionInject] ApiParameter<Capture.Core.Data.Contracts.Configuration.ICluster> cluster,
          [Required][Pipeline] ApiParameter<Capture.Core.Data.Api.WorkItems.Page> page,
          [Required] ApiParameter<string> classKey = null,
          [Required] ApiParameter<string> key = null
            )
        {
            var ret = new ApiReturn<Capture.Core.Data.Api.WorkItems.Page>();
            var pageValue = page.GetValue();
            var classKeyValue = classKey.GetValue();
            var keyValue = key.GetValue();

            Logic.ThrowIfReadonly(pageValue._readOnly);

            // A null or empty key removes the whole class entry from Items. For example, classKey
            // "Scan" with key "" drops every Scan entry, while a non-empty key removes only that
            // one key within the class.
            if (string.IsNullOrEmpty(keyValue))
            {
                pageValue._Metadata.Items.Remove(classKeyValue);
            }
            else
            {
                pageValue._Metadata[classKeyValue].Remove(keyValue);
            }
            // The payload is the same page instance that came in, now modified, so pipeline
            // callers see the change.
            ret.Payload = pageValue;
            return ret;
        }
    }
}

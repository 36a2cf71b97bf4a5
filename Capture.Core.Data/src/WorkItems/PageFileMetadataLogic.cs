/*
 * Reads and edits a page file's two-level metadata, where each class key maps to a dictionary of
 * string keys and values, through generated PowerShell and endpoint adapter commands. Add, Set and
 * Remove change the page file passed in and return that same object as the payload, so piped calls
 * can chain edits on one page file. Get instead builds a new, filtered outer dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using ApiGenerator.Contracts.GenerationAttributes;

namespace Capture.Core.Data.WorkItems
{
	[GenerateApi(ApiTarget.PowerShell, ApiTarget.EndpointAdapter)]
	public class PageFileMetadataLogic
	{
		[ApiMethod(Verb = "Add", Noun = "PageFileMetadata")]
		public static ApiReturn<Api.WorkItems.PageFile> Add(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline, Required]ApiParameter<Api.WorkItems.PageFile> pageFile,
			ApiParameter<string> classKey,
			ApiParameter<string> key,
			ApiParameter<string> value)
		{
			var apiReturn = new ApiReturn<Api.WorkItems.PageFile>();

			var clusterValue = cluster.GetValue();
			var pageFileValue = pageFile.GetValue();
			var classKeyValue = classKey.GetValue();
			var keyValue = key.GetValue();
			var valueValue = value.GetValue();

			// Writes through the two-argument indexer of _Metadata, unlike Set, which indexes the
			// class first and then the key.
			pageFileValue._Metadata[classKeyValue, keyValue] = valueValue;

			apiReturn.Payload = pageFileValue;
			return apiReturn;
		}

		[ApiMethod(Verb = "Get", Noun = "PageFileMetadata")]
		public static ApiReturn<IDictionary<string, IDictionary<string, string>>> Get(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline, Required]ApiParameter<Api.WorkItems.PageFile> pageFile,
			ApiParameter<string> classKey = null,
			ApiParameter<string> key = null)
		{
			var apiReturn = new ApiReturn<IDictionary<string, IDictionary<string, string>>>();

			var pageFileValue = pageFile.GetValue();
			var classKeyValue = classKey.GetValue();
			var keyValue = key.GetValue();

			// Class keys and keys are matched case-insensitively via ToLower. An empty classKey
			// keeps every class, and a non-empty key keeps only the classes that hold it,
			// narrowing each to the matching entries. Classes {"Invoice":
			// {"Total":"5","Date":"d"}, "Scan": {...}} with classKey "invoice" and key "TOTAL"
			// give {"Invoice": {"Total":"5"}}.
			var results = pageFileValue._Metadata.Items
				.Where(d => (string.IsNullOrEmpty(classKeyValue) || d.Key.ToLower() == classKeyValue.ToLower())
				 && (string.IsNullOrEmpty(keyValue) || d.Value.Any(s => s.Key.ToLower() == keyValue.ToLower())))
				.ToDictionary(d => d.Key, d => string.IsNullOrEmpty(keyValue) ? d.Value : d.Value
					.Where(s => s.Key.ToLower() == keyValue.ToLower())
					.ToDictionary(s => s.Key, s => s.Value, System.StringComparer.OrdinalIgnoreCase));
			apiReturn.Payload = results;
			return apiReturn;
		}

		[ApiMethod(Verb = "Set", Noun = "PageFileMetadata")]
		public static ApiReturn<Api.WorkItems.PageFile> Set(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Required, Pipeline]ApiParameter<Api.WorkItems.PageFile> pageFile,
			[Required]ApiParameter<string> classKey = null,
			[Required]ApiParameter<string> key = null,
			[Required]ApiParameter<string> value = null)
		{
			var apiReturn = new ApiReturn<Api.WorkItems.PageFile>();

			var pageFileValue = pageFile.GetValue();
			var classKeyValue = classKey.GetValue();
			var keyValue = key.GetValue();
			var valueValue = value.GetValue();

			pageFileValue._Metadata[classKeyValue][keyValue] = valueValue;

			apiReturn.Payload = pageFileValue;
			return apiReturn;
		}

		[ApiMethod(Verb = "Remove", Noun = "PageFileMetadata")]
		public static ApiReturn<Api.WorkItems.PageFile> Remove(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Required, Pipeline]ApiParameter<Api.WorkItems.PageFile> pageFile,
			[Required]ApiParameter<string> classKey = null,
			[Required]ApiParameter<string> key = null)
		{
			var apiReturn = new ApiReturn<Api.WorkItems.PageFile>();

			var pageFileValue = pageFile.GetValue();
			var classKeyValue = classKey.GetValue();
			var keyValue = key.GetValue();

			// A null or empty key removes the whole class entry; otherwise only that key is
			// removed from the class's dictionary.
			if (string.IsNullOrEmpty(keyValue))
				pageFileValue._Metadata.Items.Remove(classKeyValue);
            else
				pageFileValue._Metadata[classKeyValue].Remove(keyValue);

			apiReturn.Payload = pageFileValue;
			return apiReturn;
		}
    }
}

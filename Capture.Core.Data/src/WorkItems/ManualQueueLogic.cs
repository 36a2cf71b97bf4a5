/*
 * Exposes search and delete operations on the manual queue through generated PowerShell and
 * endpoint adapter APIs. Search unwraps each filter parameter and passes them all to the cluster's
 * CoreDB. Remove validates its inputs and records problems as errors on the returned ApiReturn
 * instead of throwing, then deletes one queue entry by its item GUID.
 */
using System;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Contracts.Configuration;
using ApiGenerator.Contracts.GenerationAttributes;

namespace Capture.Core.Data.WorkItems
{
	[GenerateApi(ApiTarget.PowerShell, ApiTarget.EndpointAdapter)]
	public class ManualQueueLogic
	{
		[ApiMethod(Verb = "Search", Noun = "ManualQueue")]
        public static ApiReturn<ManualQueueItem[]> Search(
			[SessionInject]ApiParameter<ICluster> cluster,
			ApiParameter<Guid?> itemId = null,
			ApiParameter<Guid?> stepDefinitionId = null,
			ApiParameter<DateTime?> entryDateFrom = null,
			ApiParameter<DateTime?> entryDateTo = null,
			ApiParameter<Int32?> userId = null,
            ApiParameter<String> displayField = null,
            ApiParameter<Guid?> activityId = null)
		{
			var clusterValue = cluster.GetValue();
			var itemIdValue = itemId.GetValue();
			var stepDefinitionIdValue = stepDefinitionId.GetValue();
			var entryDateFromValue = entryDateFrom.GetValue();
			var entryDateToValue = entryDateTo.GetValue();
			var userIdValue = userId.GetValue();
            var displayFieldValue = displayField.GetValue();

            // Cast throws InvalidCastException if the database returns an item that is not a
            // ManualQueueItem. Search has no try block, so that failure and any database error
            // reach the caller rather than the ApiReturn.
            var queueItems = clusterValue.CoreDB.SearchManualQueue(clusterValue, itemIdValue, stepDefinitionIdValue, entryDateFromValue, entryDateToValue, userIdValue, displayFieldValue, activityId.GetValue()).Cast<ManualQueueItem>().ToArray();

            return new ApiReturn<ManualQueueItem[]>(queueItems);
		}

		[ApiMethod(Verb = "Remove", Noun = "ManualQueue")]
		public static ApiReturn Remove(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline, ParamSet("ByObject")]ApiParameter<ManualQueueItem> manualQueueItem,
            [Pipeline, ParamSet("ById")]ApiParameter<Guid?> manualQueueItemId)
		{
			var apiReturn = new ApiReturn();

			try
			{
				var clusterValue = cluster.GetValue();
				var manualQueueItemValue = manualQueueItem.GetValue();
				var manualQueueItemIdValue = manualQueueItemId.GetValue();

				// Both checks run before the early return, so a caller missing both the cluster
				// and the item sees both errors at once.
				if (clusterValue == null)
					apiReturn.AddError(new ArgumentNullException("cluster"));

                if (manualQueueItemValue == null && !manualQueueItemIdValue.HasValue)
                    apiReturn.AddError(new ArgumentException("ManualQueueItem object or ManualQueueItem Id required."));

				if (apiReturn.HasErrors())
					return apiReturn;

				// ReSharper disable once PossibleInvalidOperationException
				manualQueueItemIdValue = manualQueueItemValue != null ? manualQueueItemValue.ItemID : manualQueueItemIdValue;

				clusterValue.CoreDB.DeleteManualQueueItem(manualQueueItemIdValue.Value);
			}
			catch (Exception ex)
			{
				// Any exception, whether from unwrapping parameters or from the delete, becomes an
				// error on the result.
				apiReturn.AddError(ex);
			}

			return apiReturn;
		}
	}
}

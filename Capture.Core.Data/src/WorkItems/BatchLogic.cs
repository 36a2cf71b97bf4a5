using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.DataLayer;
using Capture.Core.Utility;
using Alphaleonis.Win32.Filesystem;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using EVVIVO.Logging.Multicast;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using Newtonsoft.Json;
using FileSystem = Capture.Core.Utility.FileSystem;

namespace Capture.Core.Data.WorkItems
{
	/// <summary>
	/// Business Logic class.  Contains all static methods for working with Batch objects.
	/// </summary>
	[GenerateApi(new[] { ApiTarget.UI })]
	public class BatchLogic
	{
		#region API

		#region New

		/// <summary>
		/// Creates a new Batch object programmatically and adds it to the database.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="activityProcess">
		/// The ActivityProcess object that defines the processing associated to the work queue item through different environments.
		/// </param>
		/// <param name="activityProcessId">
		/// The unique identifier for the ActivityProcess object that defines the processing associated to the work queue item through different environments.
		/// </param>
		/// <param name="name">
		/// The name of the Batch object.
		/// </param>
		/// <param name="slaMinutes">
		/// The service level aggreement minutes expected to complete the current processing activity for the Work Queue Item.
		/// </param>
		/// <param name="cacheDatabase">
		/// The CacheDatabase object to use for the new Batch.  If none is specified, the cluster's current settings will be used.
		/// </param>
		/// <param name="cachePath">
		/// The CachePath object to use for the Batch.  If none is specified, the cluster's current settings will be used.
		/// </param>
		/// <returns>A reference to the new Batch object.</returns>
		[ApiMethod(Verb = "New", Noun = "Batch")]
		[DefaultParamSet(ParamSet = "None")]
		public static ApiReturn<Api.WorkItems.Batch> New(
			[SessionInject]ApiParameter<ICluster> cluster,
			[ParamSet("ByObject")]ApiParameter<Api.Configuration.ActivityProcess> activityProcess,
			[ParamSet("ById")]ApiParameter<Guid?> activityProcessId,
			ApiParameter<string> name,
			ApiParameter<int> slaMinutes,
			ApiParameter<Api.Configuration.CacheDatabase> cacheDatabase = null,
			ApiParameter<Api.Configuration.CachePath> cachePath = null)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, value: null);
				var activityProcessTemp = GenerateApiHelper.GetApiParameterValue(activityProcess, value: null);
				var activityProcessIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessId, value: (Guid?)null);
				var nameTemp = GenerateApiHelper.GetApiParameterValue(name, value: null);
				var slaMinutesTemp = GenerateApiHelper.GetApiParameterValue(slaMinutes, 0);
				var cacheDatabaseTemp = GenerateApiHelper.GetApiParameterValue(cacheDatabase, value: null);
				var cachePathTemp = GenerateApiHelper.GetApiParameterValue(cachePath, value: null);

				if (clusterPtr == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (activityProcessTemp == null && !activityProcessIdPtr.HasValue)
				{
					ret.AddError(new ArgumentException("ActivityProcess object or ActivityProcess Id required."));
				}
				if (ret.HasErrors())
				{
					return ret;
				}
				if (activityProcessIdPtr != null)
				{
					activityProcessTemp = (Api.Configuration.ActivityProcess)(Configuration.ActivityProcess) clusterPtr.ActivityProcesses.SingleOrDefault(ap => ap.ID == activityProcessIdPtr);
					if (activityProcessTemp == null)
					{
						ret.AddError(new ArgumentException(string.Format("Could not find ActivityProcess with Id: {0}", activityProcessIdPtr)));
						return ret;
					}
				}

				var batchName = string.IsNullOrWhiteSpace(nameTemp) ? GenerateBatchName() : nameTemp;
				var cacheDb = cacheDatabaseTemp != null ? new Configuration.CacheDatabase(clusterPtr, cacheDatabaseTemp) : null;
				var cachePth = cachePathTemp != null ? new Configuration.CachePath(clusterPtr, cachePathTemp) : null;

				var temp = (Batch)clusterPtr.CreateBatch(
					batchName,
					activityProcessTemp.Id,
					slaMinutesTemp,
					cacheDb,
					cachePth);

				temp.Version = 1;

				var databaseId = temp.CoreDb != null ? temp.CoreDb.Id : "";
				var documentCount = temp.Documents != null ? temp.Documents.Count() : 0;
				var pageCount = temp.AllPages != null ? temp.AllPages.Count() : 0;
				EventSources.LogWorkItemStatusChange(
					Codes.Core_CoreService_BatchStatusChanged,
					temp.BatchID,
					temp.Status,
					databaseId,
					null,
					documentCount,
					null,
					temp.LockedUserToken,
					pageCount,
					null,
					"",
					activityProcessTemp.Id,
					activityProcessTemp.Name,
					null);

				ret.Payload = new Api.WorkItems.Batch(temp);
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Get

		/// <summary>
		/// Retrieves all Batches in the database.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batchId">
		/// The unique identifier of the Batch to return from the database.
		/// </param>
		/// <param name="userToken">
		/// The unique identifier of the current user's implementation.
		/// </param>
		/// <param name="status">
		/// The status of the Batch to return from the database.
		/// </param>
		/// <param name="activityId">
		/// The unique identifier of the Activity to return from the database.
		/// </param>
		/// <param name="activity">
		/// The Activity to return from the database.
		/// </param>
		/// <param name="name">
		/// The name of the Batch.
		/// </param>
		/// <param name="allVersions">
		/// Indicator of whether or not to return all versions of the specified batch.
		/// </param>
		/// <param name="version">
		/// The specific version of the batch to retreive.
		/// </param>
		/// <returns>
		/// A reference to the Batch object identified by the Guid, if found.  Null otherwise.
		/// </returns>
		[ApiMethod(Verb = "Get", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch[]> Get(
			[SessionInject]ApiParameter<ICluster> cluster,
			ApiParameter<Guid?> batchId = null,
			ApiParameter<string> userToken = null,
			ApiParameter<ItemStatus?> status = null,
			ApiParameter<Guid?> activityId = null,
			ApiParameter<Api.Configuration.Activity> activity = null,
			ApiParameter<string> name = null,
			ApiParameter<SwitchParameter> allVersions = null,
			ApiParameter<int?> version = null)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch[]>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchIdTemp = GenerateApiHelper.GetApiParameterValue(batchId, value: (Guid?)null);
				var userTokenTemp = GenerateApiHelper.GetApiParameterValue(userToken, value: "");
				var statusTemp = GenerateApiHelper.GetApiParameterValue(status, value: (ItemStatus?)null);
				var activityIdTemp = GenerateApiHelper.GetApiParameterValue(activityId, value: (Guid?)null);
				var activityTemp = GenerateApiHelper.GetApiParameterValue(activity, value: null);
				var nameTemp = GenerateApiHelper.GetApiParameterValue(name, value: "");
				var allVersionsTemp = GenerateApiHelper.GetApiParameterValue(allVersions, value: new SwitchParameter());
				var versionTemp = GenerateApiHelper.GetApiParameterValue(version, value: (int?)null);

				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				if (!activityIdTemp.HasValue && activityTemp != null)
				{
					activityIdTemp = activityTemp.Id;
				}

				var results = clusterTemp.GetWorkItems(
					WorkItemType.Batch,
					batchIdTemp,
					userTokenTemp,
					statusTemp,
					activityIdTemp,
					string.IsNullOrEmpty(nameTemp) ? null : nameTemp,
					allVersionsTemp,
					versionTemp).ToArray();

				ret.Payload = results.Select((result) => new Api.WorkItems.Batch((IBatch)result)).ToArray();
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Save

		/// <summary>
		/// Saves changes made to the specified Batch.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The Batch object to save.
		/// </param>
		/// <param name="incrementVersion">
		/// Indicator of whether or not to increment the version of the Batch before saving.
		/// </param>
		/// <returns>A reference to the updated Batch object identified by the Guid, if found.  Null otherwise.</returns>
		[ApiMethod(Verb = "Save", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch> Save(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch,
			ApiParameter<bool> incrementVersion = null)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				var incrementVersionTemp = incrementVersion.GetApiParameterValue(value: false);
				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				Logic.ThrowIfReadonly(batchTemp._ReadOnly);

				if (incrementVersionTemp)
				{
					//if we are incrementing the version we need to flush the version to DB first if it is set to do so
					if (NeedToFlushBeforeIncrement(clusterTemp, batchTemp))
					{
						RemoveFlushFlags(clusterTemp, batchTemp);
						Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp).Save();
						//Remove all previous added/removed record sets if we needed to save to begin with.
						//Our saved to DB is now correct since version was incremented					
						PurgeAddedAndRemovedRecordsForPreviousVersion(clusterTemp, batchTemp);
					}
				}

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				if (incrementVersionTemp)
				{
					tempObj.Version++;
					for (var i = 0; i < tempObj.Documents.Count(); i++)
					{
						tempObj.Documents[i].Version++;
						for (var j = 0; j < tempObj.Documents[i].Pages.Count(); j++)
						{
							tempObj.Documents[i].Pages[j].Version++;
						}
					}
				}

				tempObj.Save();

				Api.WorkItems.Batch.Replace(tempObj, batchTemp);

				ret.Payload = batchTemp;

			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}


		private static bool NeedToFlushBeforeIncrement(ICluster cluster, Api.WorkItems.Batch batch)
		{
			var flushBeforeIncrement = false;

			foreach (var doc in batch.Documents)
			{
				if (DocumentMetadataLogic.Get((Configuration.Cluster)cluster, doc, "System", "Flush_Version_If_Increment").Payload.Count > 0)
				{
					flushBeforeIncrement = true;
					break;
				}

				foreach (var page in doc.Pages)
				{
					if (PageMetadataLogic.Get((Configuration.Cluster)cluster, page, "System", "Flush_Version_If_Increment").Payload.Count > 0)
					{
						flushBeforeIncrement = true;
						break;
					}
				}

				if (flushBeforeIncrement)
				{
					break;
				}
			}
			return flushBeforeIncrement;
		}

		private static void RemoveFlushFlags(ICluster cluster, Api.WorkItems.Batch batch)
		{
			var cc = (Configuration.Cluster) cluster;
			foreach (var doc in batch.Documents)
			{
				DocumentMetadataLogic.Remove(cc, doc, "System", "Flush_Version_If_Increment");
				foreach (var page in doc.Pages)
				{
					PageMetadataLogic.Remove(cc, page, "System", "Flush_Version_If_Increment");
				}
			}
		}

		private static void PurgeAddedAndRemovedRecordsForPreviousVersion(ICluster cluster, Api.WorkItems.Batch batch)
		{
			var cc = (Configuration.Cluster)cluster;
			BatchMetadataLogic.Remove(cc, batch, null, "System", "DocumentFilesAddedThisVersion");
			BatchMetadataLogic.Remove(cc, batch, null, "System", "PageFilesAddedThisVersion");
			BatchMetadataLogic.Remove(cc, batch, null, "System", "DocumentFilesRemovedThisVersion");
			BatchMetadataLogic.Remove(cc, batch, null, "System", "PageFilesRemovedThisVersion");
			foreach (var doc in batch.Documents)
			{
				DocumentMetadataLogic.Remove(cc, doc, "System", "DocumentFilesAddedThisVersion");
				DocumentMetadataLogic.Remove(cc, doc, "System", "DocumentFilesRemovedThisVersion");
				DocumentMetadataLogic.Remove(cc, doc, "System", "PageFilesAddedThisVersion");
				DocumentMetadataLogic.Remove(cc, doc, "System", "PageFilesRemovedThisVersion");
				foreach (var page in doc.Pages)
				{
					PageMetadataLogic.Remove(cc, page, "System", "PageFilesAddedThisVersion");
					PageMetadataLogic.Remove(cc, page, "System", "PageFilesRemovedThisVersion");
				}
			}
		}

		#endregion

		#region Release

		/// <summary>
		/// Releases the lock on a Batch for the specified current sessions's user.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The Batch object on which to release the lock.
		/// </param>
		/// <returns>
		/// A reference to the same Batch object in a non-locked state, if successful.
		/// </returns>
		[ApiMethod(Verb = "Release", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch> Release(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				Logic.ThrowIfReadonly(batchTemp._ReadOnly);

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				tempObj.Release();

				ret.Payload = batchTemp;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Lock

		/// <summary>
		/// Attempts to lock the specified Batch to the current session's user.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The Batch object on which to obtain the lock.
		/// </param>
		/// <param name="lockWorker">
		/// Indicator of whether or not to allow other users to obtain a lock on the Work Item.
		/// </param>
		/// <param name="userToken">
		/// The unique identifier of the user's session.
		/// </param>
		/// <returns>
		/// A reference to the same Batch object in a locked state, if successful.
		/// </returns>
		[ApiMethod(Verb = "Lock", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch> Lock(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch,
			ApiParameter<bool> lockWorker,
			ApiParameter<string> userToken)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				var lockWorkerTemp = lockWorker.GetApiParameterValue(value: false);
				var userTokenTemp = userToken.GetApiParameterValue(value: null);

				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);
				var lockResult = tempObj.Lock(lockWorkerTemp, userTokenTemp);
				if (tempObj.LockedUserToken != null && tempObj.LockedUserToken.Equals(userTokenTemp, StringComparison.CurrentCulture))
				{
					lockResult = true;
				}
				if (!lockResult)
				{
					ret.AddError(new Exception("Failed to obtain lock on Batch."));
					return ret;
				}

				tempObj.ReadOnly = false;

				Api.WorkItems.Batch.Replace(tempObj, batchTemp);
				if (!batchTemp._ReadOnly)
				{
					foreach (var doc in batchTemp.Documents)
					{
						doc._ReadOnly = false;
						foreach (var pg in doc.Pages)
						{
							pg._readOnly = false;
						}
					}
				}
				ret.Payload = batchTemp;

			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Unlock

		/// <summary>
		/// Attempts to unlock the specified Work Item object.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The Batch object on which to release the lock.
		/// </param>
		/// <param name="unlockWorker">
		/// Indicator of whether or not to set a flag on the work item that indicates the work session is not interested in other users obtaining a lock on the Work Item.
		/// </param>
		/// <param name="unlockUser">
		/// Indicator of whether or not to allows and locking the work item for the specified user.
		/// </param>
		/// <returns>True, if successful.  False, otherwise.</returns>
		[ApiMethod(Verb = "Unlock", Noun = "Batch")]
		public static ApiReturn<bool> Unlock(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch,
			ApiParameter<bool> unlockWorker,
			ApiParameter<bool> unlockUser)
		{
			var ret = new ApiReturn<bool>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				var unlockWorkerTemp = unlockWorker.GetApiParameterValue(value: false);
				var unlockUserTemp = unlockUser.GetApiParameterValue(value: false);

				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);
				var unlockResult = tempObj.Unlock(unlockWorkerTemp, unlockUserTemp);
				if (!unlockResult)
				{
					ret.AddError(new Exception("Failed to unlock the Batch."));
					return ret;
				}

				tempObj.ReadOnly = true;

				Api.WorkItems.Batch.Replace(tempObj, batchTemp);

				ret.Payload = unlockResult;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Suspend

		/// <summary>
		/// Moves a suspended Batch into a Suspending state so it is removed from its work queue.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The batch to query for Work Queue related information and support.
		/// </param>
		/// <returns>A reference to the updated Batch object identified by the Guid, if found.  Null otherwise.</returns>
		[ApiMethod(Verb = "Suspend", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch> Suspend(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				Logic.ThrowIfReadonly(batchTemp._ReadOnly);

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				WorkQueueLogic.Set(
					cluster,
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<ItemStatus?>(),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<bool?>(true),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<ItemStatus?>(),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(tempObj.GUID),
						new ApiParameter<bool?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<HoldStatus?>(),
						new ApiParameter<DateTime?>()
					);

				Api.WorkItems.Batch.Replace(tempObj, batchTemp);

				ret.Payload = batchTemp;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}


		#endregion

		#region Resume

		/// <summary>
		/// Moves a suspended Batch from a state of suspension and is then available for further processing on its work queue.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The batch to query for Work Queue related information and support.
		/// </param>
		/// <returns>A reference to the updated Batch object identified by the Guid, if found.  Null otherwise.</returns>
		[ApiMethod(Verb = "Resume", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch> Resume(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				Logic.ThrowIfReadonly(batchTemp._ReadOnly);

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				WorkQueueLogic.Set(
					cluster,
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<ItemStatus?>(),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<bool?>(false),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<ItemStatus?>(),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(tempObj.GUID),
						new ApiParameter<bool?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<HoldStatus?>(),
						new ApiParameter<DateTime?>()
					);

				Api.WorkItems.Batch.Replace(tempObj, batchTemp);

				ret.Payload = batchTemp;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Set

		/// <summary>
		/// Sets one or more properties on the specified Batch object.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The batch to set provided properties on.
		/// </param>
		/// <param name="status">
		/// The new status value to set.
		/// </param>
		/// <param name="activityId">
		/// A unique identifier of the new Activity to set.  Specify, Guid.Empty to nullify the existing value.
		/// </param>
		/// <param name="dueDate">
		/// The new due date value to set.
		/// </param>
		/// <param name="holdId">
		/// The Guid associated to the 'Hold' processing record to set.
		/// </param>
		/// <param name="holdStatus">
		/// The new holding status value to set.
		/// </param>
		/// <param name="scheduledHoldVerification">
		/// The time value associated to the end of the scheduled hold when the holding status is set to Verifying.
		/// </param>
		/// <returns>A reference to the updated Batch object identified by the Guid, if found.  Null or empty, otherwise.</returns>
		[ApiMethod(Verb = "Set", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch> Set(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch = null,
			ApiParameter<ItemStatus?> status = null,
			ApiParameter<Guid?> activityId = null,
			ApiParameter<DateTime?> dueDate = null,
			ApiParameter<Guid?> holdId = null,
			ApiParameter<HoldStatus?> holdStatus = null,
			ApiParameter<DateTime?> scheduledHoldVerification = null)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				var statusTemp = GenerateApiHelper.GetApiParameterValue(status, value: (ItemStatus?)null);
				var activityIdPtr = GenerateApiHelper.GetApiParameterValue(activityId, value: (Guid?)null);
				var dueDateTemp = GenerateApiHelper.GetApiParameterValue(dueDate, value: (DateTime?)null);
				var holdIdTemp = GenerateApiHelper.GetApiParameterValue(holdId, value: (Guid?)null);
				var holdStatusTemp = GenerateApiHelper.GetApiParameterValue(holdStatus, value: (HoldStatus?)null);
				var scheduledHoldVerificationTemp = GenerateApiHelper.GetApiParameterValue(scheduledHoldVerification, value: (DateTime?)null);

				if (holdStatusTemp.HasValue && holdStatusTemp.Value == HoldStatus.VerifyHold && scheduledHoldVerificationTemp == null)
				{
					ret.AddError(new ArgumentNullException("Verify hold without provided ScheduledHoldVerification"));
				}

				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				Logic.ThrowIfReadonly(batchTemp._ReadOnly);

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				if (tempObj.ReadOnly)
				{
					ret.AddError(new Exception("Batch is read-only."));
					return ret;
				}

				if (statusTemp.HasValue)
				{
					//update the status
					tempObj.Status = statusTemp.Value;
				}

				if (activityIdPtr == Guid.Empty)
				{
					tempObj.Activity = null;
				}

				if (holdIdTemp.HasValue)
				{
					tempObj.HoldId = holdIdTemp;
				}

				if (holdStatusTemp.HasValue)
				{
					tempObj.HoldStatus = holdStatusTemp;
				}

				if (scheduledHoldVerificationTemp.HasValue)
				{
					tempObj.ScheduledHoldVerification = scheduledHoldVerificationTemp;
				}

				Guid? roleId = null;
				if (activityIdPtr.HasValue && activityIdPtr != Guid.Empty)
				{
					var activity = clusterTemp.AllActivities.SingleOrDefault(a => a.ID == activityIdPtr);
					if (activity == null)
					{
						ret.AddError(new Exception(string.Format("Invalid StepId of {0}", activityIdPtr)));
						return ret;
					}
					var activityDef = clusterTemp.ActivityDefinitions.SingleOrDefault(
						ad => ad.ID == activity.DefinitionID);
					roleId = activityDef.RoleID;
					tempObj.Activity = activity;
					tempObj.ActivityDefinition = activityDef;
					tempObj.Role =
						clusterTemp.Roles.SingleOrDefault(
							wd => wd.ID == activityDef.RoleID);
					WorkQueueLogic.Set(
						cluster,
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(activityIdPtr),
						new ApiParameter<Guid?>(roleId),
						new ApiParameter<DateTime?>(dueDateTemp),
						new ApiParameter<ItemStatus?>(statusTemp),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<bool?>(tempObj.ActivityDefinition.Active),
						new ApiParameter<bool?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<ItemStatus?>(),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(tempObj.GUID),
						new ApiParameter<bool?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<Guid?>(tempObj.HoldId),
						new ApiParameter<HoldStatus?>(tempObj.HoldStatus),
						new ApiParameter<DateTime?>(tempObj.ScheduledHoldVerification)
					);
				}
				else
				{
					//only set the WorkQueue properties that can't be null, in order to retain existing values
					WorkQueueLogic.Set(
						cluster,
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(activityIdPtr),
						new ApiParameter<Guid?>(roleId),
						new ApiParameter<DateTime?>(dueDateTemp),
						new ApiParameter<ItemStatus?>(statusTemp),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<Guid?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<ItemStatus?>(),
						new ApiParameter<WorkItemType?>(),
						new ApiParameter<int?>(),
						new ApiParameter<Guid?>(tempObj.GUID),
						new ApiParameter<bool?>(),
						new ApiParameter<bool?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<DateTime?>(),
						new ApiParameter<Guid?>(tempObj.HoldId),
						new ApiParameter<HoldStatus?>(tempObj.HoldStatus),
						new ApiParameter<DateTime?>(tempObj.ScheduledHoldVerification)
						);
				}

				//If we are set to idle set the activitydefinition to that
				if (tempObj.Activity != null)
				{
					tempObj.ActivityDefinition =
						clusterTemp.ActivityDefinitions.SingleOrDefault(
							s => s.ID == tempObj.Activity.DefinitionID);
				}

				if (tempObj.HoldId == Guid.Empty)
				{
					tempObj.HoldId = null;
				}

				if (tempObj.ScheduledHoldVerification == DateTime.MinValue)
				{
					tempObj.ScheduledHoldVerification = null;
				}

				var registerSetTraceText = string.Format("Set-Batch on Id: {0}", tempObj.GUID);
				var stepId = tempObj.Activity == null ? Guid.Empty : tempObj.Activity.ID;
				var activityDefinitionName = tempObj.ActivityDefinition == null ? "" : tempObj.ActivityDefinition.Name;
				var activityDefinitionType = tempObj.ActivityDefinition == null
					? ""
					: tempObj.ActivityDefinition.ActivityType.ToString();
				EventSources.LogBatchSet(
					Codes.Core_Worker_StepAdvanced,
					registerSetTraceText,
					tempObj.GUID,
					tempObj.Name,
					tempObj.WorkItemType.ToString(),
					tempObj.ActivityProcess.ID,
					tempObj.ActivityProcess.Name,
					stepId,
					activityDefinitionName, activityDefinitionType,
					tempObj.Status.ToString(),
					true, tempObj.GUID);

				Api.WorkItems.Batch.Replace(tempObj, batchTemp);

				ret.Payload = batchTemp;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Remove

		/// <summary>
		/// Removes the specified Batch from the database.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The Batch object to remove.
		/// </param>
		/// <param name="allVersions">
		/// Indicator for whether or not to remove all version of a given Batch udentifier.
		/// </param>
		/// <returns>A reference to the updated Batch object identified by the Guid, if found.  No value or empty, otherwise.</returns>
		[ApiMethod(Verb = "Remove", Noun = "Batch")]
		public static ApiReturn<Api.WorkItems.Batch> Remove(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch,
			ApiParameter<bool> allVersions)
		{
			var ret = new ApiReturn<Api.WorkItems.Batch>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				var allVersionsTemp = GenerateApiHelper.GetApiParameterValue(allVersions, value: true);
				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				Logic.ThrowIfReadonly(batchTemp._ReadOnly);

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				// Clean up removed files this version
				var workItems = Get(cluster, batchId: batchTemp.Id, allVersions: new SwitchParameter(allVersionsTemp)).Payload;
				foreach (var workItem in workItems)
				{
					CleanUpRemovedFilesThisVersion(clusterTemp, workItem);
				}
				
				tempObj.CoreDb.DeleteManualQueueItem(batchTemp.Id);
				if (batchTemp.HoldId != null && batchTemp.HoldId != Guid.Empty)
				{
					tempObj.CoreDb.DeleteHold(batchTemp.HoldId);
				}
				tempObj.CacheDatabase.Database.DeleteBatch(batchTemp.Id, allVersionsTemp ? (int?)null : batchTemp.Version);

				//remove the work queue item if no other versions exist
				if (tempObj.CacheDatabase.Database.GetBatches(clusterTemp, batchTemp.Id, tempObj.CoreDb, tempObj.CacheDatabase, tempObj.CachePath, true, null).Count() == 0)
				{
					tempObj.CoreDb.DeleteWorkQueueItem(batchTemp.Id);
					var stepId = tempObj.Activity == null ? Guid.Empty : tempObj.Activity.ID;
					var activityDefinitionName = tempObj.ActivityDefinition == null ? "" : tempObj.ActivityDefinition.Name;
					var activityDefinitionType = tempObj.ActivityDefinition == null
						? ""
						: tempObj.ActivityDefinition.ActivityType.ToString();
					tempObj.Status = ItemStatus.Deleted;
					EventSources.LogBatchSet(
						Codes.Core_Worker_StepAdvanced,
						string.Empty,
						tempObj.GUID,
						tempObj.Name,
						tempObj.WorkItemType.ToString(),
						tempObj.ActivityProcess.ID,
						tempObj.ActivityProcess.Name,
						stepId,
						activityDefinitionName, activityDefinitionType,
						ItemStatus.Deleted.ToString(),
						true, tempObj.GUID);
				}

				Api.WorkItems.Batch.Replace(tempObj, batchTemp);
				ret.Payload = batchTemp;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}

		#endregion

		#region Purge

		/// <summary>
		/// Permanently purges the specified batch and all of its documents and pages from the database.  Also removes all referenced files on the file system.
		/// </summary>
		/// <param name="cluster">
		/// Cluster object containing connection information and configuration.
		/// </param>
		/// <param name="batch">
		/// The Batch object to remove.
		/// </param>
		/// <returns>True, if successful.</returns>
		[ApiMethod(Verb = "Purge", Noun = "Batch")]
		public static ApiReturn<bool> PurgeBatch(
			[SessionInject]ApiParameter<ICluster> cluster,
			[Pipeline]ApiParameter<Api.WorkItems.Batch> batch)
		{
			var ret = new ApiReturn<bool>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException("cluster"));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException("batch"));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				var tempObj = Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				var filePaths = tempObj.CacheDatabase.Database.GetBatchFileLocations(batchTemp.Name).Where(x => !string.IsNullOrEmpty(x));
				foreach (var filePath in filePaths)
				{
					if (Directory.Exists(filePath))
					{
						try
						{
							FileSystem.DeleteDirectoryRetry(filePath, true, 0, 0);
							ret.AddDebug("Deleted Path: " + filePath);
						}
						catch (Exception e)
						{
							ret.AddDebug(e.ToString());
						}
					}
				}
				CleanUpRemovedFilesThisVersion(clusterTemp, batchTemp);
				CleanUpRemovedFiles(batchTemp, ref ret);

				// Clear out work queue items and cache databases
				var workQueueItems = WorkQueueLogic.Search(cluster, itemId: batchTemp.Id).Payload;
				foreach (var workQueueItem in workQueueItems)
				{
					WorkQueueLogic.DeleteWorkQueueItem(cluster, workQueueItem);
				}
				tempObj.CacheDatabase.Database.DeleteBatch(batchTemp.Id, null);
				tempObj.CoreDb.DeleteManualQueueItem(batchTemp.Id);

				// Remove batch logs
				var monDbs = tempObj.CoreDb.GetMonitorDatabases(tempObj.CoreDb);
				foreach (var monDb in monDbs)
				{
					tempObj.CoreDb.DeleteBatchLogs(monDb.BuildConnectionString(), batchTemp.Id);
				}
				ret.Payload = true;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}
		#endregion

		#region Export

		/// <summary>
		/// Exports the batch to the specified <paramref name="exportPath"/>
		/// </summary>
		[ApiMethod(Verb = "Export", Noun = "Batch")]
		public static ApiReturn<bool> Export(
			[SessionInject] ApiParameter<ICluster> cluster,
			[Pipeline] ApiParameter<Api.WorkItems.Batch> batch,
			[Pipeline] ApiParameter<string> exportPath,
			ApiParameter<Guid[]> documentIds)
		{
			var ret = new ApiReturn<bool>();
			try
			{
				var clusterTemp = cluster.GetApiParameterValue(value: null);
				var batchTemp = batch.GetApiParameterValue(value: null);
				var exportPathTemp = exportPath.GetApiParameterValue(value: null);
				var documentIdsPtr = documentIds.GetApiParameterValue(value: null);
				if (clusterTemp == null)
				{
					ret.AddError(new ArgumentNullException(nameof(cluster)));
				}
				if (batchTemp == null)
				{
					ret.AddError(new ArgumentNullException(nameof(batch)));
				}
				if (string.IsNullOrEmpty(exportPathTemp))
				{
					ret.AddError(new ArgumentNullException(nameof(exportPath)));
				}
				if (ret.HasErrors())
				{
					return ret;
				}

				Logic.ThrowIfReadonly(batchTemp._ReadOnly);

				var tempObj = (Batch) Api.WorkItems.Batch.ConvertToIBatch(clusterTemp, batchTemp);

				using (var portableBatch = new EVVIVO.Portability.Batch.PortableBatch(exportPathTemp))
				{
					// Set batch metadata
					portableBatch.Name = tempObj.Name;
					foreach (var kvpKeyMetadataGroup in tempObj.Metadata.Items)
					{
						portableBatch.Metadata[kvpKeyMetadataGroup.Key] =
							new Dictionary<string, string>(kvpKeyMetadataGroup.Value);
					}

					foreach (Document doc in tempObj.Documents.Where(d => documentIdsPtr == null || documentIdsPtr.Contains(d.GUID)))
					{
						var portableDoc = portableBatch.Documents.Add();

						foreach (var documentFile in doc.Files)
						{
							// A type that the portable batch has no name for goes as its original file.
							EVVIVO.Portability.Contracts.DocumentFileType documentType;
							if (!Enum.TryParse(documentFile.Type.ToString(), out documentType))
								documentType = EVVIVO.Portability.Contracts.DocumentFileType.Original;
							portableDoc.Files.Add(Path.Combine(documentFile.Location, documentFile.FileName + documentFile.Extension), documentType);
						}

						foreach (var kvpKeyMetadataGroup in doc.Metadata.Items)
						{
							portableDoc.Metadata[kvpKeyMetadataGroup.Key] =
								new Dictionary<string, string>(kvpKeyMetadataGroup.Value);
						}

						foreach (Page page in doc.Pages)
						{
							var pg = new Api.WorkItems.Page((IPage)page);
							var portablePage = portableDoc.Pages.Add();
							foreach (var kvpKeyMetadataGroup in page.Metadata.Items)
							{
								portablePage.Metadata[kvpKeyMetadataGroup.Key] = new Dictionary<string, string>(kvpKeyMetadataGroup.Value);
							}

							foreach (var pageFile in page.PageFiles)
							{
								EVVIVO.Portability.Contracts.PageFileType pageType;
								if (!Enum.TryParse(pageFile.Type.ToString(), out pageType))
									pageType = EVVIVO.Portability.Contracts.PageFileType.Original;
								portablePage.Files.Add(pageFile.FullPath, pageType);
							}
						}
					}
					portableBatch.Save();
				}

				ret.Payload = true;
			}
			catch (Exception ex)
			{
				ret.AddError(ex);
			}

			return ret;
		}
		#endregion
		#endregion

		#region Helper Methods

		/// <summary>
		/// Generats a batch name based on current time in moment.
		/// </summary>
		private static string GenerateBatchName()
		{
			return PreciseDateTime.GetInstance().Now.ToString("yyyyMMdd-HHmmssfff");
		}

		/// <summary>
		/// Removes a specified file at filePath if it exists
		/// </summary>
		private static void DeleteBatchFile(string filePath)
		{
			var file = new FileInfo(filePath);
			var imageParentDir = new DirectoryInfo(Path.GetDirectoryName(filePath));
			if (file.Exists)
			{
				FileSystem.DeleteFileRetry(file.FullName, 0, 0);
			}

			if (!imageParentDir.Exists)
			{
				return;
			}

			var count = imageParentDir.CountFileSystemObjects(DirectoryEnumerationOptions.FilesAndFolders);
			if (count == 1)
			{
				var exist = imageParentDir.GetFiles("thumbs.db").Any();

				if (!exist)
				{
					return;
				}

				FileSystem.DeleteDirectoryRetry(imageParentDir.FullName, true, 0, 0);
			}
			else if (count == 0)
			{
				FileSystem.DeleteDirectoryRetry(imageParentDir.FullName, true, 0, 0);
			}
			// Otherwise, leave the parent dir as is
		}

		private static void CleanUpRemovedFilesThisVersion( ICluster cluster, Api.WorkItems.Batch batch)
		{
			var filesToDeletePageRemoved = GetVersionDeletedIfExists(cluster, "PageFilesRemovedThisVersion", batch: batch);
			var filesToDeletePageAdded = GetVersionDeletedIfExists(cluster, "PageFilesAddedThisVersion", batch: batch);
			var filesToDeleteDocRemoved = GetVersionDeletedIfExists( cluster, "DocumentFilesRemovedThisVersion", batch: batch);
			var filesToDeleteDocAdded = GetVersionDeletedIfExists(cluster, "DocumentFilesAddedThisVersion", batch: batch);
			DeleteThisVersionFiles(filesToDeletePageRemoved);
			DeleteThisVersionFiles(filesToDeletePageAdded);
			DeleteThisVersionFiles(filesToDeleteDocRemoved);
			DeleteThisVersionFiles(filesToDeleteDocAdded);

			foreach (var doc in batch.Documents)
			{
				var filesToDeleteDocRemovedDoc = GetVersionDeletedIfExists( cluster, "DocumentFilesRemovedThisVersion", doc: doc);
				var filesToDeleteDocAddedDoc = GetVersionDeletedIfExists(cluster, "DocumentFilesAddedThisVersion", doc: doc);
				var filesToDeletePageRemovedDoc = GetVersionDeletedIfExists(cluster, "PageFilesRemovedThisVersion", doc: doc);
				var filesToDeletePageAddedDoc = GetVersionDeletedIfExists(cluster, "PageFilesAddedThisVersion", doc: doc);
				DeleteThisVersionFiles(filesToDeleteDocRemovedDoc);
				DeleteThisVersionFiles(filesToDeleteDocAddedDoc);
				DeleteThisVersionFiles(filesToDeletePageRemovedDoc);
				DeleteThisVersionFiles(filesToDeletePageAddedDoc);
				foreach (var page in doc.Pages)
				{
					var filesToDeletePageAddedPage = GetVersionDeletedIfExists(cluster, "PageFilesAddedThisVersion", page: page);
					var filesToDeletePageRemovedPage = GetVersionDeletedIfExists(cluster, "PageFilesRemovedThisVersion", page: page);
					DeleteThisVersionFiles(filesToDeletePageAddedPage);
					DeleteThisVersionFiles(filesToDeletePageRemovedPage);
				}
			}
		}

		private static string GetVersionDeletedIfExists(ICluster cluster, string currentKey, Api.WorkItems.Batch batch = null, Api.WorkItems.Document doc = null, Api.WorkItems.Page page = null)
		{
			var files = (string)null;
			if (batch != null) files = BatchMetadataLogic.Read((Configuration.Cluster)cluster, batch, "System", currentKey).Payload;
			else if (doc != null) files = DocumentMetadataLogic.Read((Configuration.Cluster)cluster, doc, "System", currentKey).Payload;
			else if (page != null)
			{
				var pageMeta = PageMetadataLogic.Get((Configuration.Cluster)cluster, page, "System", currentKey).Payload;
				files = (pageMeta.Count > 0 ? pageMeta["System"][currentKey] : null);
			}
			return (files ?? "");
		}

		private static void DeleteThisVersionFiles(string files)
		{
			var filesList = new string[] { };
			if (!string.IsNullOrEmpty(files)) filesList = files.Split(';');
			foreach (var file in filesList)
			{
				if (string.IsNullOrEmpty(file)) continue;
				var fileInfo = new FileInfo(file);
				if (!fileInfo.Exists) continue;
				var fileDir = fileInfo.Directory;
				//we do not want to remove the directory if there are other files or folders in it
				if (fileDir.CountFileSystemObjects(DirectoryEnumerationOptions.FilesAndFolders) > 1) FileSystem.DeleteFileRetry(file, 0, 0);
				else FileSystem.DeleteDirectoryRetry(fileDir.FullName, true, 0, 0);
			}
		}

		private static void CleanUpRemovedFiles( Api.WorkItems.Batch batch, ref ApiReturn<bool> apiReturn)
		{
			if (!batch.Metadata.ContainsKey("System") || !batch.Metadata["System"].ContainsKey("RemovedFiles"))
			{
				return;
			}

			foreach (var file in JsonConvert.DeserializeObject<string[]>(batch.Metadata["System"]["RemovedFiles"]))
			{
				try
				{
					var fileInfo = new FileInfo(file);
					if (fileInfo.Directory.Exists)
					{
						FileSystem.DeleteDirectoryRetry(fileInfo.Directory.FullName, true, 0, 0);
						apiReturn.AddDebug("Deleted Path: " + fileInfo.Directory.FullName);
					}
				}
				catch (Exception e)
				{
					apiReturn.AddDebug(e.ToString());
				}
			}
		}
		#endregion
	}
}

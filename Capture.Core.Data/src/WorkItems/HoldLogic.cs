/*
 * Exposes hold management as generated API commands: adding, listing, changing and deleting hold
 * definitions in the cluster's core database, and releasing a batch from hold. Each method unwraps
 * its ApiParameter arguments with GetApiParameterValue, works through the injected cluster's
 * CoreDB or through BatchLogic, and wraps the outcome in an ApiReturn. Add and Get convert between
 * the API Hold type and the stored hold form. Set and Remove take either a piped Hold object or a
 * hold id. Release changes a batch's status, saves it and logs the update. Nothing is kept between
 * calls, since every method is static and works only through the injected cluster.
 */
#region

using System;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Contracts;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;

#endregion

namespace Capture.Core.Data.WorkItems
{
    // Exposure: 3d party API
    // Usage: lifecycle, setup
    // 
    // Exposure: 3d party API
    // Usage: runtime
    [GenerateApi(ApiTarget.ApiSetup, ApiTarget.ApiProduction)]
    public class HoldLogic
    {
        #region Public members  
        #region Add Hold  
        /// <summary>
        /// Add a hold.
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="specifiedGuid"></param>
        /// <param name="name"></param>
        /// <param name="displayName"></param>
        /// <param name="verifyHoldScript"></param>
        /// <param name="postHoldScript"></param>
        /// <param name="holdVerifyInterval"></param>
        /// <returns></returns>
        [ApiMethod(Verb = "Add", Noun = "Hold")]
        public static ApiReturn<Api.WorkItems.Hold> Add(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<Guid?> specifiedGuid = null,
            ApiParameter<string> name = null,
            ApiParameter<string> displayName = null,
            ApiParameter<string> verifyHoldScript = null,
            ApiParameter<string> postHoldScript = null,
            ApiParameter<TimeSpan?> holdVerifyInterval = null)
        {
            var _return = new ApiReturn<Api.WorkItems.Hold>();
            var _cluster = cluster.GetApiParameterValue();
            // An absent specifiedGuid reaches the Hold constructor as Guid.Empty rather than null,
            // while the other optional values stay null when not given.
            var _specifiedGuid = specifiedGuid.GetApiParameterValue(Guid.Empty);
            var _name = name.GetApiParameterValue();
            var _displayName = displayName.GetApiParameterValue();
            var _verifyHoldScript = verifyHoldScript.GetApiParameterValue();
            var _postHoldScript = postHoldScript.GetApiParameterValue();
            var _holdVerifyInterval = holdVerifyInterval.GetApiParameterValue();


            var h = new Api.WorkItems.Hold(_specifiedGuid, _name, _displayName, _verifyHoldScript, _postHoldScript,
               _holdVerifyInterval);
            // The API object is converted to the stored hold form before AddHold, and the id that
            // AddHold returns is written back onto h, so the returned payload carries that id
            // rather than whatever the constructor set.
            var workitem = Api.WorkItems.Hold.ConvertToIHold(h);
            var newId = _cluster.CoreDB.AddHold(workitem);
            h.Id = newId;

            _return.Payload = h;
            return _return;
        }
        #endregion

        #region Get hold  
        /// <summary>
        /// Get list of holds.
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="holdId"></param>
        /// <param name="name"></param>
        /// <param name="displayName"></param>
        /// <returns></returns>
        [ApiMethod(Verb = "Get", Noun = "Hold")]
        public static ApiReturn<Api.WorkItems.Hold[]> Get(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<Guid?> holdId = null,
            ApiParameter<string> name = null,
            ApiParameter<string> displayName = null)
        {
            var _return = new ApiReturn<Api.WorkItems.Hold[]>();
            var _cluster = cluster.GetApiParameterValue();
            var _holdId = holdId.GetApiParameterValue();
            var _name = name.GetApiParameterValue();
            var _displayName = displayName.GetApiParameterValue();


            // The three filters go to GetHolds unchanged, including nulls, so any filtering
            // happens there. ToArray runs the query once so the loop can index the result; no
            // match gives an empty array, not null.
            var h = _cluster.CoreDB.GetHolds(_holdId, _name, _displayName).ToArray();
            var count = h.Count();
            var holds = new Api.WorkItems.Hold[count];
            for (var i = 0; i < count; i++)
            {
                // Each stored hold is wrapped in a new API Hold, so the payload holds API objects
                // rather than the records returned by CoreDB.
                holds[i] = new Api.WorkItems.Hold(h[i]);
            }

            _return.Payload = holds;
            return _return;
        }
        #endregion

        #region Modify hold  

        /// <summary>
        /// Sets properties on the give hold.
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="hold"></param>
        /// <param name="holdId"></param>
        /// <param name="displayName"></param>
        /// <param name="verifyHoldScript"></param>
        /// <param name="postHoldScript"></param>
        /// <param name="holdVerifyInterval"></param>
        /// <returns></returns>
        [ApiMethod(Verb = "Set", Noun = "Hold")]
        public static ApiReturn Set(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Pipeline] ApiParameter<Api.WorkItems.Hold> hold = null,
            [ParamSet(ParameterSetNames.ById)] ApiParameter<Guid?> holdId = null,
            [ParamSet(ParameterSetNames.ById, ParameterSetNames.ByObject)] ApiParameter<string> displayName = null,
            [ParamSet(ParameterSetNames.ById, ParameterSetNames.ByObject)] ApiParameter<string> verifyHoldScript = null,
            [ParamSet(ParameterSetNames.ById, ParameterSetNames.ByObject)] ApiParameter<string> postHoldScript = null,
            [ParamSet(ParameterSetNames.ById, ParameterSetNames.ByObject)] ApiParameter<TimeSpan?> holdVerifyInterval = null)
        {
            var _return = new ApiReturn();
            var _cluster = cluster.GetApiParameterValue();
            // A piped hold object's Id wins. holdId is used only when no object was piped or its
            // Id is null; the ?. keeps a null payload from throwing.
            var _holdId = hold.GetApiParameterValue()?.Id ?? holdId.GetApiParameterValue();
            var _displayName = displayName.GetApiParameterValue();
            var _verifyHoldScript = verifyHoldScript.GetApiParameterValue();
            var _postHoldScript = postHoldScript.GetApiParameterValue();
            var _holdVerifyInterval = holdVerifyInterval.GetApiParameterValue();


            var h = _cluster.CoreDB.GetHolds(_holdId, null, null);
            // First throws InvalidOperationException when no hold matches the id. The record is
            // cast to Hold so its properties can be assigned, and the cast fails if GetHolds
            // returns a different type.
            var _hold = (Hold) h.First();
            // Null, empty or whitespace-only strings leave the stored value unchanged, so Set
            // cannot clear a display name or script to blank; it can only replace it.
            if (!string.IsNullOrWhiteSpace(_displayName))
            {
                _hold.DisplayName = _displayName;
            }

            if (!string.IsNullOrWhiteSpace(_verifyHoldScript))
            {
                _hold.VerifyHoldScriptBlock = _verifyHoldScript;
            }

            if (!string.IsNullOrWhiteSpace(_postHoldScript))
            {
                _hold.PostHoldScriptBlock = _postHoldScript;
            }

            // The interval is changed only when a value was given. TimeSpan.Zero counts as a value
            // and is applied.
            if (_holdVerifyInterval.HasValue)
            {
                _hold.HoldVerifyInterval = _holdVerifyInterval.Value;
            }

            // All changes are written in one UpdateHold call, after every field has been applied.
            _cluster.CoreDB.UpdateHold(_hold);

            // This tests the ApiParameter wrapper, not its payload. When a hold was piped in,
            // Replace receives the updated record together with that object's payload.
            if (hold != null)
            {
                Api.WorkItems.Hold.Replace(_hold, hold.Payload);
            }

            return _return;
        }
        #endregion

        #region Remove hold  
        /// <summary>
        /// Delete the given hold.
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="hold"></param>
        /// <param name="holdId"></param>
        /// <returns></returns>
        [ApiMethod(Verb = "Remove", Noun = "Hold")]
        public static ApiReturn Remove(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet(ParameterSetNames.ByObject)] ApiParameter<Api.WorkItems.Hold> hold = null,
            [ParamSet(ParameterSetNames.ById)] ApiParameter<Guid?> holdId = null)
        {
            var _return = new ApiReturn();
            var _cluster = cluster.GetApiParameterValue();
            var _hold = hold.GetApiParameterValue();
            var _holdId = holdId.GetApiParameterValue();


            // A piped hold's Id overrides any holdId passed alongside it. If neither is given,
            // DeleteHold receives a null id.
            if (_hold != null)
            {
                _holdId = _hold.Id;
            }

            _cluster.CoreDB.DeleteHold(_holdId);

            return _return;
        }
        #endregion

        #region Release hold  
        /// <summary>
        /// Release the given batch from hold or set it to an error state if an errorMessage is included.
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="batch"></param>
        /// <param name="batchId"></param>
        /// <param name="error"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        [ApiMethod(Verb = "Release", Noun = "Hold")]
        public static ApiReturn<Api.WorkItems.Batch> Release(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet(ParameterSetNames.ByObject)] ApiParameter<Api.WorkItems.Batch> batch = null,
            [ParamSet(ParameterSetNames.ById, ParameterSetNames.ByObject)] ApiParameter<Guid?> batchId = null,
            [ParamSet(ParameterSetNames.ById, ParameterSetNames.ByObject)] ApiParameter<bool> error = null,
            [ParamSet(ParameterSetNames.ById, ParameterSetNames.ByObject)] ApiParameter<string> errorMessage = null)
        {
            var _return = new ApiReturn<Api.WorkItems.Batch>();
            var _cluster = cluster.GetApiParameterValue();
            var _batch = batch.GetApiParameterValue();
            var _batchId = batchId.GetApiParameterValue();
            var _error = error.GetApiParameterValue();


            // A given batchId overrides a piped batch: the batch is fetched again through
            // BatchLogic.Get. If no batch has that id, FirstOrDefault yields null and the
            // ArgumentException at the end is thrown.
            if (batchId != null && batchId.HasValue)
            {
                _batch = BatchLogic.Get(cluster, _batchId).Payload.FirstOrDefault();
            }

            if (_batch != null)
            {
                // A read-only batch is rejected here, before any field is changed or saved.
                Logic.ThrowIfReadonly(_batch._ReadOnly);
                string eventmessage = $"Release-Hold on BatchId: {_batch.Id}";
                // On the error path only Status becomes Error, and HoldStatus and
                // ScheduledHoldVerification stay as they were. The event message then carries the
                // error text.
                if (_error)
                {
                    eventmessage = $"Release-Hold on BatchId: {_batch.Id}. With ErrorMessage: {errorMessage}";
                    _batch.Status = ItemStatus.Error;
                }
                else
                {
                    // A normal release clears the hold: HoldStatus becomes None and the scheduled
                    // verification time is reset to DateTime.MinValue.
                    _batch.HoldStatus = HoldStatus.None;
                    _batch.ScheduledHoldVerification = DateTime.MinValue;
                }

                // Save runs first, then Set is given the batch's current status, hold id and hold
                // status, with null for its two middle arguments.
                BatchLogic.Save(cluster, _batch);
                BatchLogic.Set(cluster, _batch, _batch.Status, null, null, _batch.HoldId, _batch.HoldStatus);

                // The converted batch supplies the values for the log entry. A missing activity is
                // logged as Guid.Empty and a missing definition as empty strings, while
                // ActivityProcess is read without a null check.
                var b = Api.WorkItems.Batch.ConvertToIBatch(_cluster, _batch);

                Guid _activityId = b.Activity == null ? Guid.Empty : b.Activity.ID;
                string _activityDefinitionName = b.ActivityDefinition == null ? "" : b.ActivityDefinition.Name;
                string _activityDefinitionType = b.ActivityDefinition == null ? "" : b.ActivityDefinition.ActivityType.ToString();


                EventSources.LogBatchSet(
                    EventId.UpdateBatchSucceeded,
                    eventmessage,
                    b.GUID,
                    b.Name,
                    b.WorkItemType.ToString(),
                    b.ActivityProcess.ID,
                    b.ActivityProcess.Name,
                    _activityId,
                    _activityDefinitionName,
                    _activityDefinitionType,
                    b.Status.ToString(),
                    includesDocuments: false,
                    instanceGuid: b.GUID);
                
                // Replace is called with the converted batch and the updated API batch before that
                // same API batch is returned as the payload.
                Api.WorkItems.Batch.Replace(b, _batch);
                _return.Payload = _batch;
                return _return;
            }

            // Reached only when no batch was piped in and no batch was found for the given id.
            throw new ArgumentException("The batch does not exist.");
        }
        #endregion
        #endregion
    }
}

using System;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.DataLayer
{
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
    public class WorkQueueLogic
    {
        /// <summary>
        /// The work queue's items that match every given filter, ordered and paged when asked.
        /// </summary>
        [ApiMethod(Verb = "Search", Noun = "WorkQueue")]
        public static ApiReturn<WorkQueue[]> Search(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<int?> userId = null,
            ApiParameter<int?> workerId = null,
            ApiParameter<Guid?> lockWorkerChildId = null,
            ApiParameter<int?> cacheDatabaseId = null,
            ApiParameter<int?> cachePathId = null,
            ApiParameter<Guid?> activityId = null,
            ApiParameter<Guid?> roleId = null,
            ApiParameter<DateTime?> dueDateFrom = null,
            ApiParameter<DateTime?> dueDateTo = null,
            ApiParameter<ItemStatus?> status = null,
            ApiParameter<WorkItemType?> workItemType = null,
            ApiParameter<Guid?> itemId = null,
            ApiParameter<bool?> activityActive = null,
            ApiParameter<bool?> suspended = null,
            ApiParameter<Guid?> holdId = null,
            ApiParameter<HoldStatus?> holdStatus = null,
            ApiParameter<DateTime?> workerTimestampFrom = null,
            ApiParameter<DateTime?> workerLockTimestampTo = null,
            ApiParameter<string> userToken = null,
            ApiParameter<string> activityName = null,
            ApiParameter<string> activityProcessName = null,
            ApiParameter<string> orderByColumn = null,
            ApiParameter<string> orderByDirection = null,
            ApiParameter<int?> pageSize = null,
            ApiParameter<int?> pageNumber = null)
        {
            var ret = new ApiReturn<WorkQueue[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                    return ret;
                }

                var holdIdPtr = holdId.GetApiParameterValue();
                var holdStatusPtr = holdStatus.GetApiParameterValue();
                var result = clusterPtr.CoreDB.SearchWorkQueue(
                    userId.GetApiParameterValue(), workerId.GetApiParameterValue(), lockWorkerChildId.GetApiParameterValue(),
                    cacheDatabaseId.GetApiParameterValue(), activityId.GetApiParameterValue(), roleId.GetApiParameterValue(),
                    dueDateFrom.GetApiParameterValue(), dueDateTo.GetApiParameterValue(), status.GetApiParameterValue(),
                    workItemType.GetApiParameterValue(), cachePathId.GetApiParameterValue(), activityActive.GetApiParameterValue(),
                    itemId.GetApiParameterValue(), suspended.GetApiParameterValue(), workerTimestampFrom.GetApiParameterValue(),
                    workerLockTimestampTo.GetApiParameterValue(), userToken.GetApiParameterValue(), activityName.GetApiParameterValue(),
                    activityProcessName.GetApiParameterValue(), orderByColumn.GetApiParameterValue(), orderByDirection.GetApiParameterValue(),
                    pageSize.GetApiParameterValue(), pageNumber.GetApiParameterValue());

                ret.Payload = result.Item1.Cast<WorkQueue>()
                    .Where(w => (holdIdPtr == null || w.HoldId == holdIdPtr) && (holdStatusPtr == null || w.HoldStatus == holdStatusPtr))
                    .ToArray();
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// How many of the work queue's items match every given filter.
        /// </summary>
        [ApiMethod(Verb = "Count", Noun = "WorkQueue")]
        public static ApiReturn<int> SearchCount(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<int?> userId = null,
            ApiParameter<int?> workerId = null,
            ApiParameter<Guid?> lockWorkerChildId = null,
            ApiParameter<int?> cacheDatabaseId = null,
            ApiParameter<int?> cachePathId = null,
            ApiParameter<Guid?> activityId = null,
            ApiParameter<Guid?> roleId = null,
            ApiParameter<DateTime?> dueDateFrom = null,
            ApiParameter<DateTime?> dueDateTo = null,
            ApiParameter<ItemStatus?> status = null,
            ApiParameter<WorkItemType?> workItemType = null,
            ApiParameter<Guid?> itemId = null,
            ApiParameter<bool?> activityActive = null,
            ApiParameter<bool?> suspended = null,
            ApiParameter<Guid?> holdId = null,
            ApiParameter<HoldStatus?> holdStatus = null,
            ApiParameter<DateTime?> workerTimestampFrom = null,
            ApiParameter<DateTime?> workerLockTimestampTo = null,
            ApiParameter<string> userToken = null,
            ApiParameter<string> activityName = null,
            ApiParameter<string> activityProcessName = null)
        {
            var ret = new ApiReturn<int>();
            var search = Search(cluster, userId, workerId, lockWorkerChildId, cacheDatabaseId, cachePathId, activityId, roleId, dueDateFrom,
                dueDateTo, status, workItemType, itemId, activityActive, suspended, holdId, holdStatus, workerTimestampFrom,
                workerLockTimestampTo, userToken, activityName, activityProcessName);
            ret.AppendOutputRecords(search.OutputRecords);
            if (!ret.HasErrors())
            {
                ret.Payload = search.Payload.Length;
            }
            return ret;
        }

        /// <summary>
        /// Sets the given values on the items that match every given condition; true when any matched.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "WorkQueue")]
        public static ApiReturn<bool> Set(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<int?> userIdSet = null,
            ApiParameter<int?> workerIdSet = null,
            ApiParameter<int?> cacheDatabaseIdSet = null,
            ApiParameter<Guid?> activityIdSet = null,
            ApiParameter<Guid?> roleIdSet = null,
            ApiParameter<DateTime?> dueDateSet = null,
            ApiParameter<ItemStatus?> statusSet = null,
            ApiParameter<WorkItemType?> workItemTypeSet = null,
            ApiParameter<int?> cachePathIdSet = null,
            ApiParameter<Guid?> itemIdSet = null,
            ApiParameter<bool?> activityActiveSet = null,
            ApiParameter<bool?> suspendedSet = null,
            ApiParameter<int?> userIdWhere = null,
            ApiParameter<int?> workerIdWhere = null,
            ApiParameter<int?> cacheDatabaseIdWhere = null,
            ApiParameter<Guid?> activityIdWhere = null,
            ApiParameter<Guid?> roleIdWhere = null,
            ApiParameter<DateTime?> dueDateFromWhere = null,
            ApiParameter<DateTime?> dueDateToWhere = null,
            ApiParameter<ItemStatus?> statusWhere = null,
            ApiParameter<WorkItemType?> workItemTypeWhere = null,
            ApiParameter<int?> cachePathIdWhere = null,
            ApiParameter<Guid?> itemIdWhere = null,
            ApiParameter<bool?> activityActiveWhere = null,
            ApiParameter<bool?> suspendedWhere = null,
            ApiParameter<DateTime?> workerLockTimeStamp = null,
            ApiParameter<DateTime?> userLockTimeStamp = null,
            ApiParameter<DateTime?> scheduledDeletionSet = null,
            ApiParameter<Guid?> holdId = null,
            ApiParameter<HoldStatus?> holdStatus = null,
            ApiParameter<DateTime?> scheduledHoldVerification = null)
        {
            var ret = new ApiReturn<bool>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                    return ret;
                }

                ret.Payload = clusterPtr.CoreDB.SetWorkQueue(
                    userIdSet.GetApiParameterValue(), workerIdSet.GetApiParameterValue(), cacheDatabaseIdSet.GetApiParameterValue(),
                    activityIdSet.GetApiParameterValue(), roleIdSet.GetApiParameterValue(), dueDateSet.GetApiParameterValue(),
                    statusSet.GetApiParameterValue(), workItemTypeSet.GetApiParameterValue(), cachePathIdSet.GetApiParameterValue(),
                    itemIdSet.GetApiParameterValue(), activityActiveSet.GetApiParameterValue(), suspendedSet.GetApiParameterValue(),
                    userIdWhere.GetApiParameterValue(), workerIdWhere.GetApiParameterValue(), cacheDatabaseIdWhere.GetApiParameterValue(),
                    activityIdWhere.GetApiParameterValue(), roleIdWhere.GetApiParameterValue(), dueDateFromWhere.GetApiParameterValue(),
                    dueDateToWhere.GetApiParameterValue(), statusWhere.GetApiParameterValue(), workItemTypeWhere.GetApiParameterValue(),
                    cachePathIdWhere.GetApiParameterValue(), itemIdWhere.GetApiParameterValue(), activityActiveWhere.GetApiParameterValue(),
                    suspendedWhere.GetApiParameterValue(), workerLockTimeStamp.GetApiParameterValue(), userLockTimeStamp.GetApiParameterValue(),
                    scheduledDeletionSet.GetApiParameterValue(), holdId.GetApiParameterValue(), holdStatus.GetApiParameterValue(),
                    scheduledHoldVerification.GetApiParameterValue());
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// Takes the item out of the work queue.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "WorkQueueItem")]
        public static ApiReturn DeleteWorkQueueItem(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet("ByObject")] ApiParameter<WorkQueue> workQueueItem = null,
            [ParamSet("ById")] ApiParameter<Guid?> itemId = null)
        {
            var ret = new ApiReturn();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var workQueueItemPtr = workQueueItem.GetApiParameterValue();
                var itemIdPtr = itemId.GetApiParameterValue();
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (workQueueItemPtr == null && !itemIdPtr.HasValue)
                {
                    ret.AddError(new ArgumentException("WorkQueue object or item Id required"));
                }
                if (ret.HasErrors())
                {
                    return ret;
                }

                clusterPtr.CoreDB.DeleteWorkQueueItem(workQueueItemPtr != null ? workQueueItemPtr.ItemId : itemIdPtr.Value);
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }
    }
}

/*
 * Exposes static operations that create, list, update, delete, copy and version ActivityProcess
 * records for a cluster. Every method unwraps its ApiParameter arguments with defaults, checks
 * them, and catches any exception into the returned ApiReturn, so callers read failures from the
 * result instead of catching them. The writing methods persist to the cluster's CoreDB and then
 * mirror the change in the in-memory clusterPtr.ActivityProcesses collection, which is what every
 * lookup in this class searches. Versioning runs in a fixed order: CheckOut marks a process and
 * builds a draft with the next version whose base ID points back to it, and CheckIn or
 * UndoCheckOut is then called with the draft's ID to publish or discard it. Copy and CheckOut
 * share the same three-pass routine for cloning activities and remapping their next-activity
 * links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.Objects;

using Capture.Core.Data.Api.Jobs;
using Capture.Core.DataLayer;
using Capture.Core.Utility;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// The class holds only static methods; the attribute lists WCF and pipeline as the targets the
    /// API is generated for.
    /// </summary>
    [GenerateApi(new[] { ApiTarget.WCF, ApiTarget.PipeLine })]
    public class ActivityProcessLogic
    {
        // Creates a new process from the given fields and registers it with the cluster. The
        // cluster is the only input that must be present, and any exception from construction or
        // the database write comes back as an error with a null payload.
        [ApiMethod(
          Verb = "Add"
        , Noun = "ActivityProcess"
        )]
        public static ApiReturn<Api.Configuration.ActivityProcess> Add(
              [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , ApiParameter<Guid?> specifiedGuid
            , ApiParameter<Guid?> activityProcessBaseId
            , ApiParameter<string> name
            , ApiParameter<Contracts.Configuration.WorkItemType> workItemType
            )
        {
            ApiReturn<Api.Configuration.ActivityProcess> ret = 
                    new ApiReturn<Api.Configuration.ActivityProcess>();
            try
            {
                // Unset parameters fall back to these defaults: no GUID and no base ID (both
                // passed through as null), an empty name, and the Batch work item type.
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);
                Guid? specifiedGuidPtr = GenerateApiHelper.GetApiParameterValue(specifiedGuid, (Guid?)null);
                Guid? activityProcessBaseIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessBaseId, (Guid?)null);
                string namePtr = GenerateApiHelper.GetApiParameterValue(name, "");
                Contracts.Configuration.WorkItemType workItemTypePtr = GenerateApiHelper.GetApiParameterValue(workItemType, Contracts.Configuration.WorkItemType.Batch);

                // Returning early keeps a null cluster from reaching clusterPtr.CoreDB below.
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                    return ret;
                }

                Configuration.ActivityProcess newActivityProcess = new Configuration.ActivityProcess(
                      clusterPtr.CoreDB,
                      specifiedGuidPtr,
                      activityProcessBaseIdPtr,
                      1,
                      namePtr,
                      workItemTypePtr); // Version always 1 base version for new ActivityProcess.

                // The row is written before the object joins the cluster collection, so a failed
                // insert throws into the catch and leaves the collection untouched.
                newActivityProcess.AddToDB();

                clusterPtr.ActivityProcesses.Add(newActivityProcess);

                // The payload is the domain object converted to the API type by an explicit cast.
                ret.Payload = (Api.Configuration.ActivityProcess)newActivityProcess;
            }
            catch (Exception exception)
            {
                ret.AddError(exception);
            }
            return ret;
        }



        // Lists processes filtered by optional ID and name, with version choosing the mode: -1
        // returns every matching version, 0 (the default) returns only the highest version per
        // name, and a positive number returns every version at or above it. In the 0 and positive
        // modes an entry with CheckOutUserId -1 passes only when includePending is true; the -1
        // mode ignores includePending.
        [ApiMethod(
          Verb = "Get"
        , Noun = "ActivityProcess"
        )]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<Api.Configuration.ActivityProcess[]> Get(
              [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , ApiParameter<Guid?> activityProcessId = null
            , ApiParameter<string> name = null
            , ApiParameter<int?> version = null
            , ApiParameter<bool?> includePending = null)
        {
            ApiReturn<Api.Configuration.ActivityProcess[]> ret = new ApiReturn<Api.Configuration.ActivityProcess[]>();
            try
            {
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);
                // A missing version becomes 0, the latest-per-name mode, and a missing
                // includePending becomes false, so entries with CheckOutUserId -1 are hidden by
                // default.
                Guid? activityProcessIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessId, (Nullable<System.Guid>)null);
                string namePtr = GenerateApiHelper.GetApiParameterValue(name, "");
                int? versionPtr = GenerateApiHelper.GetApiParameterValue(version, (Nullable<int>)0);
                bool? includePendingPtr = GenerateApiHelper.GetApiParameterValue(includePending, (Nullable<bool>)false);

                // Unlike the other methods, Get also rejects a cluster whose connection string is
                // null, empty or whitespace, reporting both cases with one message.
                if (clusterPtr == null || string.IsNullOrWhiteSpace(clusterPtr.ConnectionString))
                {
                    ret.AddError(new ArgumentException(@"The Connection String is not valid or you did not provide a valid Cluster."));
                    return ret;
                }

                Configuration.ActivityProcess[] activityProcessResults = null;

                // Guards an explicit null held inside the parameter, so the mode checks below
                // compare a number.
                if (versionPtr == null)
                {
                    versionPtr = 0;
                }
                // Mode -1: every version of every matching process, with no version or pending
                // filter.
                if (versionPtr == -1)
                {
                    activityProcessResults =
                        clusterPtr.ActivityProcesses
                        .Where(p =>
                        {
                            // Name matching ignores case; a trailing asterisk turns the rest into
                            // a substring test, so "inv*" matches "Invoice" and also "MyInvoices".
                            // An empty name matches every process.
                            if (activityProcessIdPtr == null || p.ID == activityProcessIdPtr)
                                if (string.IsNullOrEmpty(namePtr) ||
                                    p.Name.ToLower().Equals(namePtr.ToLower()) || 
                                    (namePtr.EndsWith(@"*") && p.Name.ToLower().Contains(namePtr.ToLower().TrimEnd('*'))))
                                    return true;
                            return false;
                        }).Cast<Configuration.ActivityProcess>()
                        .ToArray();
                }
                else if (versionPtr == 0)
                { 
                    // Mode 0: first filter by ID, name and pending state; because versionPtr is 0
                    // here, only entries with Version 1 or higher survive.
                    IEnumerable<Contracts.Configuration.IActivityProcess> results =
                    clusterPtr.ActivityProcesses
                    .Where(p =>
                    {
                        // Same ID and wildcard name test as mode -1, followed by the version and
                        // CheckOutUserId filter.
                        if (activityProcessIdPtr == null || p.ID == activityProcessIdPtr)
                            if (string.IsNullOrEmpty(namePtr) ||
                                p.Name.ToLower().Equals(namePtr.ToLower()) ||
                                (namePtr.EndsWith(@"*") && p.Name.ToLower().Contains(namePtr.ToLower().TrimEnd('*'))))
                                if (p.Version > versionPtr &&
                                    (includePendingPtr == true || p.CheckOutUserId != -1))
                                    return true;
                        return false;
                    });

                    // Keeps one entry per exact Name string; the key comparison is case-sensitive,
                    // so names differing only in case stay separate even though the filter above
                    // ignored case.
                    Dictionary<string, Contracts.Configuration.IActivityProcess> latestResults = new Dictionary<string, Contracts.Configuration.IActivityProcess>();

                    foreach (Contracts.Configuration.IActivityProcess p in results)
                    {
                        if (latestResults.ContainsKey(p.Name))
                        {
                            // Only a strictly higher version replaces the stored one, so among
                            // equal versions the first one enumerated wins. For versions 1, 3 and
                            // 2 of one name, the stored entry goes 1, then 3, and stays 3.
                            if (latestResults[p.Name].Version < p.Version)
                                latestResults[p.Name] = p;
                        }
                        else
                            latestResults.Add(p.Name, p);
                    }

                    // Dictionary enumeration order is not guaranteed, so callers should not rely
                    // on the order of latest-per-name results.
                    activityProcessResults = latestResults.Values.Cast<Configuration.ActivityProcess>().ToArray();
                }
                else if (versionPtr > 0)
                {
                    // Positive mode: every version from versionPtr upward, so version 2 returns
                    // versions 2, 3 and 4 of a process that has four.
                    activityProcessResults = clusterPtr.ActivityProcesses
                        .Where(p =>
                        {
                            // Name matching here is equality ignoring case, with no asterisk
                            // wildcard.
                            if (activityProcessIdPtr == null || p.ID == activityProcessIdPtr)
                                if (string.IsNullOrEmpty(namePtr) ||
                                    p.Name.Equals(namePtr, StringComparison.CurrentCultureIgnoreCase))
                                    if (p.Version >= versionPtr &&
                                        (includePendingPtr == true || p.CheckOutUserId != -1))
                                        return true;
                            return false;
                        }).Cast<Configuration.ActivityProcess>()
                        .ToArray();
                }

                // Each domain result is converted to the API type one by one for the payload.
                List<Api.Configuration.ActivityProcess> output = new List<Api.Configuration.ActivityProcess>();
                foreach (Configuration.ActivityProcess process in activityProcessResults)
                {
                    output.Add((Api.Configuration.ActivityProcess)process);
                }
                ret.Payload = output.ToArray();
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }



        // Updates FirstActivityID and ItemType of one process, identified by an API object or by
        // ID. Values from the object, or from the stored process when no object is given, are
        // combined with the explicit firstActivityId and workItemType parameters through SetHelper
        // before being written and saved.
        [ApiMethod(
            Verb = "Set"
          , Noun = "ActivityProcess"
        )]
        public static ApiReturn<Api.Configuration.ActivityProcess> Set(
              [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline]
              [ParamSet(new[] { "ByObject" })]
              ApiParameter<Api.Configuration.ActivityProcess> activityProcess = null
            , [Pipeline]
              [ParamSet(new[] { "ById" })]
              ApiParameter<Guid?> activityProcessId = null
            , [ParamSet(new[] { "ById", "ByObject" })]
              ApiParameter<Guid?> firstActivityId = null
            , [ParamSet(new[] { "ById", "ByObject" })]
              ApiParameter<Contracts.Configuration.WorkItemType?> workItemType = null
            )
        {
            ApiReturn<Api.Configuration.ActivityProcess> ret = 
                new ApiReturn<Api.Configuration.ActivityProcess>();
            try
            {
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);

                Api.Configuration.ActivityProcess activityProcessPtr = GenerateApiHelper.GetApiParameterValue(activityProcess, (Api.Configuration.ActivityProcess)null);
                Guid? activityProcessIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessId, (Nullable<System.Guid>)null);
                Guid? firstActivityIdPtr = GenerateApiHelper.GetApiParameterValue(firstActivityId, (Guid?)null);
                Contracts.Configuration.WorkItemType? workItemTypePtr = GenerateApiHelper.GetApiParameterValue(workItemType, (Contracts.Configuration.WorkItemType?)null);

                // Both checks run before returning, so a caller missing the cluster and the
                // process gets both errors in one result.
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }

                if (activityProcessPtr == null && activityProcessIdPtr == null)
                {
                    ret.AddError(new ArgumentException(@"ActivityProcess object or ActivityProcess Id required"));
                }

                if (ret.HasErrors())
                {
                    return ret;
                }

                Configuration.ActivityProcess process = null;

                // When both are supplied, the object's Id takes precedence over activityProcessId.
                activityProcessIdPtr = activityProcessPtr != null ? activityProcessPtr.Id : activityProcessIdPtr;
                // SingleOrDefault throws if two processes share the ID; the catch turns that into
                // an error.
                process = (Configuration.ActivityProcess)clusterPtr.ActivityProcesses.SingleOrDefault(p => p.ID == activityProcessIdPtr);

                if (process == null)
                {
                    ret.AddError(new Exception(string.Format(@"ActivityProcess not found for Id: {0}", activityProcessIdPtr)));
                    return ret;
                }


                // Called by ID only, the stored process supplies the current FirstActivityID and
                // ItemType as the starting point for the update.
                if (activityProcessPtr == null)
                {
                    activityProcessPtr = (Api.Configuration.ActivityProcess)process;
                }

                Guid? firstActivityIdUpdate = null;
                Contracts.Configuration.WorkItemType? workItemTypeUpdate = null;

                if (activityProcessPtr != null)
                {
                    firstActivityIdUpdate = activityProcessPtr.FirstActivityID;
                    workItemTypeUpdate = activityProcessPtr.ItemType;
                }

                // SetHelper takes the object's FirstActivityID and the explicit parameter; a null
                // result leaves FirstActivityID untouched, Guid.Empty clears it, and any other
                // GUID must name one of this process's activities.
                object firstActivityIdObj = (((object)firstActivityIdUpdate).SetHelper(firstActivityIdPtr));

                object firstActivityIdObjVal = null;
                // The lookup validates a non-empty ID; it also runs for Guid.Empty, where its
                // result is not used.
                if (firstActivityIdObj != null)
                {
                    firstActivityIdObjVal =
                            process.Activities
                            .SingleOrDefault(x => x.ID == (Guid)firstActivityIdObj);
                }

                // A non-empty ID that is not among process.Activities aborts before anything is
                // written.
                if (firstActivityIdObj != null && (Guid)firstActivityIdObj != Guid.Empty)
                {
                    if (firstActivityIdObjVal == null)
                    {
                        ret.AddError(new Exception(@"FirstActivityId entered does not exist on the current ActivityProcess."));
                        return ret;
                    }

                    process.SetProperty("FirstActivityID", firstActivityIdObj);
                }

                if (firstActivityIdObj != null && (Guid)firstActivityIdObj == Guid.Empty)
                {//if it is set to empty guid we must update it in db
                    process.SetProperty("FirstActivityID", Guid.Empty);
                }

                // ItemType is written on every call, unlike FirstActivityID, using the same
                // SetHelper combination.
                process.SetProperty("ItemType", ((object)workItemTypeUpdate.SetHelper(workItemTypePtr)));

                // One UpdateInDB saves both property changes.
                process.UpdateInDB();

                if (activityProcessPtr != null)
                {
                    // Replace receives the updated domain process and the caller's object.
                    Api.Configuration.ActivityProcess.Replace(process, activityProcessPtr);
                }

                // The payload is a fresh conversion of the domain process after the save.
                ret.Payload = (Api.Configuration.ActivityProcess)process;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }



        // Deletes a process from the database and the cluster collection, but only after
        // confirming that no scheduled job found by its name is unfinished and that no work queue
        // item sits on any of its activities. includeActivities is handed to the database delete
        // and defaults to false.
        [ApiMethod(
            Verb = "Remove"
          , Noun = "ActivityProcess"
        )]
        public static ApiReturn Remove(
            [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline]
              [ParamSet(new[] { "ByObject" })]
              ApiParameter<Api.Configuration.ActivityProcess> activityProcess = null
            , [Pipeline]
                [ParamSet(new[] { "ById" })]
                ApiParameter<Guid?> activityProcessId = null
            , ApiParameter<bool> includeActivities = null)
        {
            ApiReturn ret = new ApiReturn();
            try
            {
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);

                Api.Configuration.ActivityProcess activityProcessPtr = GenerateApiHelper.GetApiParameterValue(activityProcess, (Api.Configuration.ActivityProcess)null);
                Guid? activityProcessIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessId, (Nullable<System.Guid>)null);
                bool includeActivitiesPtr = GenerateApiHelper.GetApiParameterValue(includeActivities, false);

                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }

                if (activityProcessPtr == null && activityProcessIdPtr == null)
                {
                    ret.AddError(new ArgumentException(@"ActivityProcess object or ActivityProcess Id required"));
                }

                if (ret.HasErrors())
                {
                    return ret;
                }

                Configuration.ActivityProcess process = null;

                // As in Set, the object's Id wins over activityProcessId.
                activityProcessIdPtr = activityProcessPtr != null ? activityProcessPtr.Id : activityProcessIdPtr;
                process = (Configuration.ActivityProcess)clusterPtr.ActivityProcesses.SingleOrDefault(p => p.ID == activityProcessIdPtr);

                if (process == null)
                {
                    ret.AddError(new Exception(string.Format(@"ActivityProcess not found for Id: {0}", activityProcessIdPtr)));
                    return ret;
                }

                // For a process named "Invoices" the filter is %$activityProcessName='Invoices'%,
                // which becomes the only string filter of the scheduled-job query below.
                string activityProcessSearchName = string.Format(@"%$activityProcessName='{0}'%", process.Name);

                //check for scheduled jobs
                ApiReturn<ScheduledJob[]> scheduledJobsApiRet = Jobs.ScheduledJobLogic.Get(cluster, new ApiParameter<JobScript>(), new ApiParameter<Guid?>(), new ApiParameter<JobSchedule>(), new ApiParameter<Guid?>(), new ApiParameter<Guid?>(), new ApiParameter<Api.Configuration.ParameterList>(), new ApiParameter<string>(activityProcessSearchName), new ApiParameter<Contracts.Jobs.JobType?>());
                // Output records from the nested call are copied into this result whether or not
                // it failed.
                ret.AppendOutputRecords(scheduledJobsApiRet.OutputRecords);
                // A failed job query ends the removal before any work queue check or delete.
                if (scheduledJobsApiRet.HasErrors())
                {
                    return ret;
                }
                else if (scheduledJobsApiRet.Payload != null)
                {
                    // Any returned job whose Status is not Complete blocks the removal.
                    if (scheduledJobsApiRet.Payload.Any(sj => sj.Status != Contracts.WorkItems.ItemStatus.Complete))
                    {
                        ret.AddError(new Exception(string.Format("Cannot remove ActivityProcess {0} due to active associated scheduled job(s).", process.ID)));
                        return ret;
                    }
                }

                // Select is lazy, so each activity's work queue search runs only when the loop
                // below reaches it; the search filters on the activity ID and passes nothing for
                // the other parameters.
                IEnumerable<ApiReturn<WorkQueue[]>> WorkQueueLogicSearchResults =
                process.Activities.Select(activity => WorkQueueLogic.Search(
                    cluster
                    , null
                    , null
                    , null
                    , null
                    , null
                    , new ApiParameter<Guid?>((Guid?)activity.ID)
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    ));

                // The first failed search, or the first activity with work queue items, ends the
                // method before the delete, so later activities are never searched.
                foreach (ApiReturn<WorkQueue[]> wqLSRet in WorkQueueLogicSearchResults)
                {
                    ret.AppendOutputRecords(wqLSRet.OutputRecords);
                    if (wqLSRet.HasErrors())
                    {
                        return ret;
                    }

                    if (wqLSRet.Payload.Any())
                    {
                        ret.AddError(new Exception(string.Format("Cannot delete ActivityProcess {0} due to associated work queue item(s).", process.ID)));
                        return ret;
                    }
                }

                // The database delete comes before removing the object from the collection, so if
                // it throws, the in-memory collection still holds the process.
                clusterPtr.CoreDB.DeleteActivityProcess(process, includeActivitiesPtr);

                clusterPtr.ActivityProcesses.Remove(process);
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }



        // Makes a new version-1 process from an existing one, named copiedName (empty if not
        // given), with specifiedGuid or a new GUID as its ID, the source's ID as its base ID and
        // the source's ItemType, then clones the source's activities and rebuilds their links.
        [ApiMethod(
            Verb = "Copy"
          , Noun = "ActivityProcess"
        )]
        public static ApiReturn<Api.Configuration.ActivityProcess> Copy(
            [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline]
              [ParamSet(new[] { "ByObject" })]
              ApiParameter<Api.Configuration.ActivityProcess> activityProcessFrom = null
            , [Pipeline]
              [ParamSet(new[] { "ById" })]
              ApiParameter<Guid?> activityProcessFromId = null
            , ApiParameter<string> copiedName = null
            , ApiParameter<Guid?> specifiedGuid = null)
        {
            ApiReturn<Api.Configuration.ActivityProcess> ret = new ApiReturn<Api.Configuration.ActivityProcess>();
            try
            {
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);

                Api.Configuration.ActivityProcess activityProcessFromPtr = GenerateApiHelper.GetApiParameterValue(activityProcessFrom, (Api.Configuration.ActivityProcess)null);
                Guid? activityProcessFromIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessFromId, (Nullable<System.Guid>)null);
                string copiedNamePtr = GenerateApiHelper.GetApiParameterValue(copiedName, "");
                Guid? specifiedGuidPtr = GenerateApiHelper.GetApiParameterValue(specifiedGuid, (Guid?)null);

                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }

                if (activityProcessFromPtr == null && activityProcessFromIdPtr == null)
                {
                    ret.AddError(new ArgumentException(@"ActivityProcess object or ActivityProcess Id required"));
                }

                if (ret.HasErrors())
                {
                    return ret;
                }

                Configuration.ActivityProcess processFrom = null;

                activityProcessFromIdPtr = activityProcessFromPtr != null ? activityProcessFromPtr.Id : activityProcessFromIdPtr;
                processFrom = (Configuration.ActivityProcess)clusterPtr.ActivityProcesses.SingleOrDefault(p => p.ID == activityProcessFromIdPtr);

                // The source must already be in the cluster collection; an object not found there
                // is reported by ID.
                if (processFrom == null)
                {
                    ret.AddError(new Exception(string.Format(@"ActivityProcess not found for Id: {0}", activityProcessFromIdPtr)));
                    return ret;
                }

                Configuration.ActivityProcess processNew = null;

                // Maps each source activity ID to the API object of its copy; both the link
                // rewrite and the final FirstActivityID read from it.
                Dictionary<Guid, Api.Configuration.Activity> activitiesIdMapping = new Dictionary<Guid, Api.Configuration.Activity>();

                // The new process is saved and added to the collection before any activity is
                // copied, because ActivityLogic.Add receives it as the owning process.
                processNew = new Configuration.ActivityProcess(clusterPtr.CoreDB, specifiedGuidPtr ?? Guid.NewGuid(), processFrom.ID, 1, copiedNamePtr, processFrom.ItemType);
                processNew.AddToDB();
                clusterPtr.ActivityProcesses.Add(processNew);


                //Copy Activities from current to new
                foreach (Contracts.Configuration.IActivity activityToCopy in processFrom.Activities)
                {
                    // Each copy gets the source's retry count, definition, parameters, routing
                    // expression and metadata; the four nulls pass no value for those parameters.
                    // Links are filled in afterwards because their target activities may not exist
                    // yet.
                    ApiReturn<Api.Configuration.Activity> activityNewReturn = Configuration.ActivityLogic.Add(
                          cluster
                        , new ApiParameter<Api.Configuration.ActivityProcess>((Api.Configuration.ActivityProcess)processNew)
                        , null
                        , null
                        , null
                        , null
                        , new ApiParameter<short>(activityToCopy.RetryCount)
                        , new ApiParameter<Guid>(activityToCopy.DefinitionID)
                        , new ApiParameter<string>(activityToCopy.ActivityParameters)
                        , new ApiParameter<string>(activityToCopy.RoutingExpression)
                        , new ApiParameter<string>(activityToCopy.MetaData));

                    ret.AppendOutputRecords(activityNewReturn.OutputRecords);

                    // An error or null payload from Add stops the copy; the new process and any
                    // activities already added remain saved.
                    if (activityNewReturn.HasErrors())
                    {
                        return ret;
                    }
                    else if (activityNewReturn.Payload == null)
                    {
                        ret.AddError(new Exception(@"Error adding Activity."));
                        return ret;
                    }

                    Api.Configuration.Activity activityNew = activityNewReturn.Payload;

                    // The ContainsKey guard keeps a repeated source ID from throwing in
                    // Dictionary.Add; the first copy stays mapped.
                    if (!activitiesIdMapping.ContainsKey(activityToCopy.ID))
                    {
                        activitiesIdMapping.Add(activityToCopy.ID, activityNew);
                    }
                }

                //Iterate again to map the next activity ids to the new activities.
                foreach (Contracts.Configuration.IActivity activityToCopy in processFrom.Activities)
                {
                    // The condition reduces to: the link is set and is not Guid.Empty. If source A
                    // points to B and their copies are A2 and B2, A2.PositiveNextActivity becomes
                    // B2.Id. A target ID not among the source's activities makes the indexer
                    // throw, which the outer catch reports.
                    if (activityToCopy.PositiveNextActivity != null && (activityToCopy.PositiveNextActivity == null || activityToCopy.PositiveNextActivity != Guid.Empty))
                    {
                        activitiesIdMapping[activityToCopy.ID].PositiveNextActivity = activitiesIdMapping[(Guid)activityToCopy.PositiveNextActivity].Id;
                    }
                    // Negative links are remapped the same way as positive ones.
                    if (activityToCopy.NegativeNextActivity != null && (activityToCopy.NegativeNextActivity == null || activityToCopy.NegativeNextActivity != Guid.Empty))
                    {
                        activitiesIdMapping[activityToCopy.ID].NegativeNextActivity = activitiesIdMapping[(Guid)activityToCopy.NegativeNextActivity].Id;
                    }
                }

                //set next activity id updates on activities
                foreach (KeyValuePair<Guid, Api.Configuration.Activity> item in activitiesIdMapping)
                {
                    // The rewritten links were set only on the in-memory API objects, so each
                    // mapped activity is pushed back through ActivityLogic.Set; its result is not
                    // checked.
                    ActivityLogic.Set(
                      cluster
                    , new ApiParameter<Api.Configuration.Activity>(item.Value)
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null
                    , null);
                }

                //set first activity id
                if (processFrom.FirstActivityID != null && (processFrom.FirstActivityID == null || processFrom.FirstActivityID != Guid.Empty))
                {
                    // Reuses Set with the copy as object and the mapped activity as
                    // firstActivityId, so Set checks that the activity belongs to the new process
                    // and saves the link; this result is not checked either.
                    Set(cluster, new ApiParameter<Api.Configuration.ActivityProcess>((Api.Configuration.ActivityProcess)processNew), new ApiParameter<Guid?>(), new ApiParameter<Guid?>(activitiesIdMapping[(Guid)processFrom.FirstActivityID].Id), new ApiParameter<Contracts.Configuration.WorkItemType?>());
                }


                // The payload is converted after Set has run, so it carries the remapped first
                // activity.
                ret.Payload = (Api.Configuration.ActivityProcess)processNew;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }



        // Marks a process as checked out to userToken and builds a draft copy of it: a new GUID,
        // the same name and ItemType, the checked-out process's ID as base ID, and a version one
        // above the highest version of any process sharing that name. The draft's ID is what
        // CheckIn or UndoCheckOut expect next. Any failure while building the draft is rolled back
        // and reported as one generic error with a null payload.
        [ApiMethod(
            Verb = "CheckOut"
          , Noun = "ActivityProcess"
        )]
        public static ApiReturn<Api.Configuration.ActivityProcess> CheckOut(
            [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline]
              [ParamSet(new[] { "ByObject" })]
              ApiParameter<Api.Configuration.ActivityProcess> activityProcess = null
            , [Pipeline]
              [ParamSet(new[] { "ById" })]
              ApiParameter<Guid?> activityProcessId = null
            , [Required]
              ApiParameter<string> userToken = null)
        {
            ApiReturn<Api.Configuration.ActivityProcess> ret = new ApiReturn<Api.Configuration.ActivityProcess>();
            try
            {
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);

                Api.Configuration.ActivityProcess activityProcessPtr = GenerateApiHelper.GetApiParameterValue(activityProcess, (Api.Configuration.ActivityProcess)null);
                Guid? activityProcessIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessId, (Guid?)null);
                string userTokenPtr = GenerateApiHelper.GetApiParameterValue(userToken, "");

                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }

                if (activityProcessPtr == null && activityProcessIdPtr == null)
                {
                    ret.AddError(new ArgumentException(@"ActivityProcess object or ActivityProcess Id required"));
                }

                if (ret.HasErrors())
                {
                    return ret;
                }

                Configuration.ActivityProcess domainActivityProcess = null;
                activityProcessIdPtr = activityProcessPtr != null ? activityProcessPtr.Id : activityProcessIdPtr;
                // The object's Id wins over activityProcessId, as in the other methods.
                domainActivityProcess = (Configuration.ActivityProcess)clusterPtr.ActivityProcesses.SingleOrDefault(p => p.ID == activityProcessIdPtr);

                if (domainActivityProcess == null)
                {
                    ret.AddError(new Exception(string.Format(@"ActivityProcess not found for Id: {0}", activityProcessIdPtr)));
                    return ret;
                }

                Configuration.ActivityProcess domainActivityProcessNewDraft = null;

                try
                {
                    domainActivityProcess.CheckOut(clusterPtr.CoreDB, userTokenPtr);
                    // The draft is built only if, after the CheckOut call, the process carries the
                    // caller's token; otherwise nothing more happens and the payload comes back
                    // null with no error added here.
                    if (domainActivityProcess.CheckOutUserToken != null && domainActivityProcess.CheckOutUserToken == userTokenPtr)
                    {
                        // With versions 1, 2 and 3 named "Invoices", latestVersion is 3 and the
                        // draft becomes version 4. The name match ignores case, and the
                        // checked-out process is itself in the set, so Max never sees an empty
                        // sequence.
                        int latestVersion =
                            clusterPtr.ActivityProcesses
                            .Where(p => p.Name.Equals(domainActivityProcess.Name, StringComparison.CurrentCultureIgnoreCase))
                            .Max(p => p.Version);

                        Dictionary<Guid, Api.Configuration.Activity> activitiesIdMapping = new Dictionary<Guid, Api.Configuration.Activity>();
                        // Unlike Add and Copy, the constructor here also receives null and -1 as
                        // its final two arguments.
                        domainActivityProcessNewDraft = new Configuration.ActivityProcess(clusterPtr.CoreDB, Guid.NewGuid(), domainActivityProcess.ID, latestVersion + 1, domainActivityProcess.Name, domainActivityProcess.ItemType, null, -1);
                        // As in Copy, the draft is saved and added to the collection first so
                        // ActivityLogic.Add can attach the copied activities to it.
                        domainActivityProcessNewDraft.AddToDB();
                        clusterPtr.ActivityProcesses.Add(domainActivityProcessNewDraft);

                        //Copy Activities from current to new draft
                        foreach (Contracts.Configuration.IActivity activityToCopy in domainActivityProcess.Activities)
                        {
                            ApiReturn<Api.Configuration.Activity> activityNewReturn = Configuration.ActivityLogic.Add(
                                  cluster
                                , new ApiParameter<Api.Configuration.ActivityProcess>((Api.Configuration.ActivityProcess)domainActivityProcessNewDraft)
                                , null
                                , null
                                , null
                                , null
                                , new ApiParameter<short>(activityToCopy.RetryCount)
                                , new ApiParameter<Guid>(activityToCopy.DefinitionID)
                                , new ApiParameter<string>(activityToCopy.ActivityParameters)
                                , new ApiParameter<string>(activityToCopy.RoutingExpression)
                                , new ApiParameter<string>(activityToCopy.MetaData)
                                );

                            ret.AppendOutputRecords(activityNewReturn.OutputRecords);

                            // Failures throw instead of returning so the catch below can undo the
                            // partial draft; the thrown message itself is discarded there.
                            if (activityNewReturn.HasErrors())
                            {
                                throw new Exception(@"Error adding Activity.");
                            }
                            else if (activityNewReturn.Payload == null)
                            {
                                // This error is added before the throw, so the result carries it
                                // alongside the rollback's generic error.
                                ret.AddError(new Exception(@"Error adding Activity."));
                                throw new Exception(@"Error adding Activity.");
                            }

                            Api.Configuration.Activity activityNew = activityNewReturn.Payload;

                            if (!activitiesIdMapping.ContainsKey(activityToCopy.ID))
                            {
                                activitiesIdMapping.Add(activityToCopy.ID, activityNew);
                            }
                        }

                        //Iterate again to map the next activity ids to the new activities.
                        foreach (Contracts.Configuration.IActivity activityToCopy in domainActivityProcess.Activities)
                        {
                            // Same link remapping as in Copy: set, non-empty links are redirected
                            // to the copies, and an unmapped target throws into the rollback.
                            if (activityToCopy.PositiveNextActivity != null && (activityToCopy.PositiveNextActivity == null || activityToCopy.PositiveNextActivity != Guid.Empty))
                            {
                                activitiesIdMapping[activityToCopy.ID].PositiveNextActivity = activitiesIdMapping[(Guid)activityToCopy.PositiveNextActivity].Id;
                            }
                            if (activityToCopy.NegativeNextActivity != null && (activityToCopy.NegativeNextActivity == null || activityToCopy.NegativeNextActivity != Guid.Empty))
                            {
                                activitiesIdMapping[activityToCopy.ID].NegativeNextActivity = activitiesIdMapping[(Guid)activityToCopy.NegativeNextActivity].Id;
                            }
                        }

                        //set next activity id updates on activities
                        foreach (KeyValuePair<Guid, Api.Configuration.Activity> item in activitiesIdMapping)
                        {
                            // Saves the remapped links of each draft activity; results are not
                            // checked.
                            ActivityLogic.Set(
                                  cluster
                                , new ApiParameter<Api.Configuration.Activity>(item.Value)
                                , null
                                , null
                                , null
                                , null
                                , null
                                , null
                                , null
                                , null
                                );
                        }

                        //set first activity id
                        if (domainActivityProcess.FirstActivityID != null && (domainActivityProcess.FirstActivityID == null || domainActivityProcess.FirstActivityID != Guid.Empty))
                        {
                            // Points the draft's FirstActivityID at the copy of the original's
                            // first activity through Set.
                            Set(cluster, new ApiParameter<Api.Configuration.ActivityProcess>((Api.Configuration.ActivityProcess)domainActivityProcessNewDraft), new ApiParameter<Guid?>(), new ApiParameter<Guid?>(activitiesIdMapping[(Guid)domainActivityProcess.FirstActivityID].Id), new ApiParameter<Contracts.Configuration.WorkItemType?>());
                        }
                    }
                }
                catch (Exception)
                {
                    // Rollback: removes each draft activity, then the draft itself, then clears
                    // the checkout token and user ID on the original and saves it.
                    try
                    {
                        // ToList takes a snapshot, so removing activities does not change the
                        // sequence being enumerated.
                        foreach (Configuration.Activity activity in domainActivityProcessNewDraft.Activities.ToList())
                        {
                            Configuration.ActivityLogic.Remove(
                                cluster
                                , new ApiParameter<Api.Configuration.Activity>((Api.Configuration.Activity)activity)
                                , null);
                        }

                        // Removal goes through this class's Remove, so its scheduled-job and
                        // work-queue checks apply to the draft as well; includeActivities stays at
                        // its default of false.
                        Configuration.ActivityProcessLogic.Remove(
                            cluster
                           , new ApiParameter<Api.Configuration.ActivityProcess>((Api.Configuration.ActivityProcess)domainActivityProcessNewDraft)
                           , new ApiParameter<Guid?>()
                           , new ApiParameter<bool>());

                        domainActivityProcess.CheckOutUserToken = null;
                        domainActivityProcess.CheckOutUserId = null;
                        domainActivityProcess.UpdateInDB();
                    }
                    catch (Exception ex)
                    {
                        ((Cluster)clusterPtr).LogException(ex);
                    }

                    // Rollback failures are only logged through the cluster, so the caller gets
                    // this same message whatever went wrong.
                    ret.AddError(new Exception("Error attempting to checkout ActivityProcess."));
                    // Clearing the draft makes the payload below null on the failure path.
                    domainActivityProcessNewDraft = null;
                }

                // On success the payload is the new draft, not the process that was checked out.
                ret.Payload = (Api.Configuration.ActivityProcess)domainActivityProcessNewDraft;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }



        // Publishes a draft made by CheckOut. Given the draft by object or ID, it finds the base
        // process through the draft's BaseId, checks the caller's token against the base, and
        // clears the checkout token and user ID on both. Optionally it moves in-flight batches of
        // the base process to an activity of the draft.
        [ApiMethod(
            Verb = "CheckIn"
          , Noun = "ActivityProcess"
        )]
        public static ApiReturn<Api.Configuration.ActivityProcess> CheckIn(
            [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline]
              [ParamSet(new[] { "ByObject" })]
              ApiParameter<Api.Configuration.ActivityProcess> activityProcess = null
            , [Pipeline]
              [ParamSet(new[] { "ById" })]
              ApiParameter<Guid?> activityProcessId = null
            , [Required]
              ApiParameter<string> userToken = null
            , ApiParameter<bool?> updateInflight = null
            , ApiParameter<Api.Configuration.Activity> inFlightActivity = null
            )
        {
            ApiReturn<Api.Configuration.ActivityProcess> ret = new ApiReturn<Api.Configuration.ActivityProcess>();
            try
            {
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);

                Api.Configuration.ActivityProcess activityProcessPtr = GenerateApiHelper.GetApiParameterValue(activityProcess, (Api.Configuration.ActivityProcess)null);
                Guid? activityProcessIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessId, (Guid?)null);
                string userTokenPtr = GenerateApiHelper.GetApiParameterValue(userToken, "");
                bool updateInflightPtr = GenerateApiHelper.GetApiParameterValue(updateInflight, false) ?? false; // parameter can be null
                Api.Configuration.Activity inFlightActivityPtr = GenerateApiHelper.GetApiParameterValue(inFlightActivity, (Api.Configuration.Activity)null);

                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }

                if (activityProcessPtr == null && activityProcessIdPtr == null)
                {
                    ret.AddError(new ArgumentException(@"ActivityProcess object or ActivityProcess Id required"));
                }

                if (ret.HasErrors())
                {
                    return ret;
                }

                activityProcessIdPtr = activityProcessPtr != null ? activityProcessPtr.Id : activityProcessIdPtr;
                // Single throws when no process, or more than one, has this ID; the catch reports
                // it as an error.
                Configuration.ActivityProcess domainActivityProcessCheckedOut = (Configuration.ActivityProcess)clusterPtr.ActivityProcesses.Single(p => p.ID == activityProcessIdPtr);

                // The base process holds the checkout token, so the permission check reads it
                // there rather than on the draft.
                Configuration.ActivityProcess domainActivityProcess = 
                    (Configuration.ActivityProcess)clusterPtr
                                                .ActivityProcesses
                                                .Single(p => p.ID == domainActivityProcessCheckedOut.BaseId);

                // Tokens are compared ignoring case; string.Compare treats a null stored token as
                // different from any non-null caller token, including the empty default.
                if (string.Compare(domainActivityProcess.CheckOutUserToken, userTokenPtr, true) != 0)
                {
                    ret.AddError(new Exception(string.Format(@"UserToken: {0} does not have permission to check in ActivityProcess: {1}", userToken, activityProcessIdPtr)));
                    return ret;
                }

                // Setting the draft's CheckOutUserId to null rather than -1 lets Get's default
                // mode include it without includePending.
                domainActivityProcessCheckedOut.CheckOutUserId = null;
                domainActivityProcessCheckedOut.CheckOutUserToken = null;
                domainActivityProcessCheckedOut.UpdateInDB();

                domainActivityProcess.CheckOutUserToken = null;
                domainActivityProcess.CheckOutUserId = null;
                domainActivityProcess.UpdateInDB();

                // Both updateInflight and inFlightActivity must be given; either one alone is
                // ignored.
                if (updateInflightPtr && inFlightActivityPtr != null)
                {
                    // The check-in above is already saved when this runs, so an in-flight activity
                    // that is not on the draft returns an error without undoing the check-in.
                    if (domainActivityProcessCheckedOut.Activities.SingleOrDefault(x => x.ID == inFlightActivityPtr.Id) == null)
                    {
                        ret.AddError(new Exception(@"InflightActivity entered does not exist on the current ActivityProcess."));
                        return ret;
                    }
                    // The database call receives the base process ID and the ID of the chosen
                    // draft activity.
                    clusterPtr.CoreDB.UpdateInflightBatches(domainActivityProcess.ID, inFlightActivityPtr.Id);
                }

                // The payload is the draft that was just checked in.
                ret.Payload = (Api.Configuration.ActivityProcess)domainActivityProcessCheckedOut;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }



        // Discards a draft made by CheckOut. After the same token check against the base process
        // as CheckIn, it removes the draft's activities and the draft itself, then clears the
        // base's checkout token and user ID; the payload is the base process.
        [ApiMethod(
            Verb = "UndoCheckOut"
          , Noun = "ActivityProcess"
        )]
        public static ApiReturn<Api.Configuration.ActivityProcess> UndoCheckOut(
            [SessionInject] ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline]
              [ParamSet(new[] { "ByObject" })]
              ApiParameter<Api.Configuration.ActivityProcess> activityProcess = null
            , [Pipeline]
              [ParamSet(new[] { "ById" })]
              ApiParameter<Guid?> activityProcessId = null
            , [Required]
              ApiParameter<string> userToken = null)
        {
            ApiReturn<Api.Configuration.ActivityProcess> ret = new ApiReturn<Api.Configuration.ActivityProcess>();
            try
            {
                Contracts.Configuration.ICluster clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, (Contracts.Configuration.ICluster)null);

                Api.Configuration.ActivityProcess activityProcessPtr = GenerateApiHelper.GetApiParameterValue(activityProcess, (Api.Configuration.ActivityProcess)null);
                Guid? activityProcessIdPtr = GenerateApiHelper.GetApiParameterValue(activityProcessId, (Guid?)null);
                string userTokenPtr = GenerateApiHelper.GetApiParameterValue(userToken, "");


                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }

                if (activityProcessPtr == null && activityProcessIdPtr == null)
                {
                    ret.AddError(new ArgumentException(@"ActivityProcess object or ActivityProcess Id required"));
                }

                if (ret.HasErrors())
                {
                    return ret;
                }

                activityProcessIdPtr = activityProcessPtr != null ? activityProcessPtr.Id : activityProcessIdPtr;
                // Single throws if the draft ID is not found, and the next Single throws if its
                // base is missing; both end as errors from the catch.
                Configuration.ActivityProcess domainActivityProcessCheckedOut = (Configuration.ActivityProcess)clusterPtr.ActivityProcesses.Single(p => p.ID == activityProcessIdPtr);

                Configuration.ActivityProcess domainActivityProcess =
                    (Configuration.ActivityProcess)clusterPtr
                                                .ActivityProcesses
                                                .Single(p => p.ID == domainActivityProcessCheckedOut.BaseId);

                // Same case-insensitive token comparison against the base process as in CheckIn.
                if (string.Compare(domainActivityProcess.CheckOutUserToken, userTokenPtr, true) != 0)
                {
                    ret.AddError(new Exception(string.Format(@"UserToken: {0} does not have permission to undocheckout ActivityProcess: {1}", userTokenPtr, domainActivityProcessCheckedOut.ID)));
                    return ret;
                }

                //Remove activities
                while (ActivityLogic.Get(cluster, null, new ApiParameter<Guid?>(activityProcessIdPtr), null, null).Payload.Any())
                {
                    // Each pass re-queries activities by the draft's ID and removes the first
                    // entry of the draft's Activities collection, so the loop ends only once that
                    // query returns none.
                    ActivityLogic.Remove(cluster
                        , new ApiParameter<Api.Configuration.Activity>((Api.Configuration.Activity)(Configuration.Activity)domainActivityProcessCheckedOut.Activities.First())
                        , null);
                }

                //Remove ActivityProcess checked out copy
                domainActivityProcessCheckedOut.RemoveFromDB();

                // The draft's row is already gone at this point; the base's checkout fields are
                // then cleared and saved.
                domainActivityProcess.CheckOutUserToken = null;
                domainActivityProcess.CheckOutUserId = null;
                domainActivityProcess.UpdateInDB();

                // These fields are cleared only in memory; the draft's row was removed above, so
                // no UpdateInDB follows.
                domainActivityProcessCheckedOut.CheckOutUserId = null;
                domainActivityProcessCheckedOut.CheckOutUserToken = null;

                // Taking the draft out of the collection last keeps later lookups from finding a
                // process whose row is gone.
                clusterPtr.ActivityProcesses.Remove(domainActivityProcessCheckedOut);

                // The payload is the base process, now free of the checkout.
                ret.Payload = (Api.Configuration.ActivityProcess)domainActivityProcess;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }
    }
}

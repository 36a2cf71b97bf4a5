/*
 * Provides add, get, set and remove operations for activities inside the activity processes of an
 * injected cluster, and marks the class for generation as PowerShell and WCF endpoints. Each
 * method follows the same sequence: unwrap its ApiParameter arguments, check the cluster and the
 * object-or-id pair that identifies the target, and resolve domain records from the cluster's
 * collections. Add, Set and Remove then change the domain model and the database, while Get
 * filters the matches. Failures are collected in the returned ApiReturn instead of being thrown,
 * and any exception is caught and added there. When a DTO is passed in, Add and Set copy the
 * updated domain state back into it with Replace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using ApiGenerator.Contracts.GenerationAttributes;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// Holds no fields. Every method is static and reads or writes only through the cluster
    /// argument that SessionInject marks for injection.
    /// </summary>
    [GenerateApi(ApiTarget.Powershell, ApiTarget.WCF)]
    public class ActivityLogic 
    {
        /// <summary>
        /// The target process can be given as a DTO (ByObject) or as an id (ById). Only one is
        /// needed, and if both are given the DTO's Id is the one used for the lookup.
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "Activity")]
        public static ApiReturn<Api.Configuration.Activity> Add([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline][ParamSet("ByObject")] ApiParameter<Capture.Core.Data.Api.Configuration.ActivityProcess> activityProcess
            , [Pipeline][ParamSet("ById")] ApiParameter<Guid?> activityProcessId = null
            , ApiParameter<Guid?> specifiedGuid = null
            , ApiParameter<Guid?> positiveNextActivity = null
            , ApiParameter<Guid?> negativeNextActivity = null
            , ApiParameter<short> retryCount = null
            , ApiParameter<Guid> activityDefinitionId = null
            , ApiParameter<string> activityParameters = null
            , ApiParameter<string> routingExpression = null
            , ApiParameter<string> metaData = null
        )
        {
            // Validation adds an error for each missing argument before the single HasErrors
            // check, so a call with neither a cluster nor a process reports both problems
            // together.
            ApiReturn<Api.Configuration.Activity> ret = new ApiReturn<Api.Configuration.Activity>();
            try
            {
                //Get parameters
                Capture.Core.Data.Contracts.Configuration.ICluster clusterPtr = cluster.GetApiParameterValue();
                Capture.Core.Data.Api.Configuration.ActivityProcess activityProcessPtr = activityProcess.GetApiParameterValue();
                Guid? activityProcessIdPtr = activityProcessId.GetApiParameterValue();
                Guid? specifiedGuidPtr = specifiedGuid.GetApiParameterValue();
                Guid? positiveNextActivityPtr = positiveNextActivity.GetApiParameterValue();
                Guid? negativeNextActivityPtr = negativeNextActivity.GetApiParameterValue();
                // Omitted optional values fall back to defaults: a retry count of 0, Guid.Empty as
                // the definition id, and empty strings for parameters, routing expression and
                // metadata. The nullable Guid arguments stay null.
                short retryCountPtr = retryCount.GetApiParameterValue((short)0);
                // With the Guid.Empty default, an omitted definition id gives "Activity Definition
                // not found." below, unless the cluster holds a definition whose ID is Guid.Empty.
                Guid activityDefinitionIdPtr = activityDefinitionId.GetApiParameterValue(Guid.Empty);
                string activityParametersPtr = activityParameters.GetApiParameterValue("");
                string routingExpressionPtr = routingExpression.GetApiParameterValue("");
                string metaDataPtr = metaData.GetApiParameterValue("");

                //Parameter validation
                if(clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                // Either form identifies the process. A ById call with activityProcessId set and
                // activityProcess null passes this check.
                if(activityProcessPtr == null && !activityProcessIdPtr.HasValue)
                {
                    ret.AddError(new ArgumentException("ActivityProcess object or ActivityProcess Id required"));
                }

                //End if we have errors
                if(ret.HasErrors())
                    return ret;

                Activity activity = new Activity();
                // SingleOrDefault throws when more than one process matches. Like every exception
                // here, it is caught at the end and returned as an error.
                ActivityProcess domainActivityProcess = (ActivityProcess) clusterPtr.ActivityProcesses.SingleOrDefault(p => p.ID == (activityProcessPtr != null ? activityProcessPtr.Id : activityProcessIdPtr));
                if (domainActivityProcess == null)
                {
                    ret.AddError(new Exception("ActivityProcess not found."));
                    return ret;
                }
                // The definition must exist, must have a non-empty RoleID, and must carry no
                // routing expression if its type is Manual. The checks run in that order, and each
                // failure returns at once with one error.
                var activityDefinition = (ActivityDefinition)clusterPtr.ActivityDefinitions.SingleOrDefault(ad => ad.ID == activityDefinitionIdPtr);
                if (activityDefinition != null)
                {
                    if (activityDefinition.RoleID == Guid.Empty)
                    {
                        ret.AddError(new Exception("Cannot create an Activity using a Activity Definition which is not assigned a WorkerDefinition."));
                        return ret;
                    }
                    if (activityDefinition.ActivityType == Contracts.Configuration.ActivityType.Manual && !string.IsNullOrEmpty(routingExpressionPtr))
                    {
                        ret.AddError(new Exception("Manual activities cannot have a routing expression."));
                        return ret;
                    }
                }
                else
                {
                    ret.AddError(new Exception("Activity Definition not found."));
                    return ret;
                }
                // A next-activity link is optional, and both null and Guid.Empty mean no link. A
                // non-empty id must name an activity already in the same process. For example, the
                // id of an activity in another process fails because the ActivityProcessID
                // condition does not hold.
                if(positiveNextActivityPtr != null && positiveNextActivityPtr != Guid.Empty)
                {
                    if (clusterPtr.AllActivities.SingleOrDefault(a => a.ID == positiveNextActivityPtr && a.ActivityProcessID == domainActivityProcess.ID) == null)
                    {
                        ret.AddError(new Exception("Attempting to add positive next Activity which does not exist on the current ActivityProcess."));
                        return ret;
                    }
                }
                if(negativeNextActivityPtr != null && negativeNextActivityPtr != Guid.Empty)
                {
                    if (clusterPtr.AllActivities.SingleOrDefault(a => a.ID == negativeNextActivityPtr && a.ActivityProcessID == domainActivityProcess.ID) == null)
                    {
                        ret.AddError(new Exception("Attempting to add positive next Activity which does not exist on the current ActivityProcess."));
                        return ret;
                    }
                }
                //Update business layer
                activity = new Activity(specifiedGuidPtr, domainActivityProcess, retryCountPtr, routingExpressionPtr, positiveNextActivityPtr, negativeNextActivityPtr, activityDefinitionIdPtr, activityParametersPtr, activityDefinition.Name, metaDataPtr, false);
                // The activity is persisted before it is added to the process's in-memory
                // collection, so if AddToDB throws, that collection is left unchanged. The name
                // stored on the activity is taken from its definition.
                activity.AddToDB();
                domainActivityProcess.Activities.Add(activity);

                //Update DTO
                if(activityProcessPtr != null)
                    Capture.Core.Data.Api.Configuration.ActivityProcess.Replace(domainActivityProcess, activityProcessPtr);

                // The payload is set only on this success path. Every early return leaves it unset
                // and carries errors instead.
                ret.Payload = activity;
            }
            catch(Exception e)
            {
                // Exceptions from the lookups, the casts and the database calls all end up here as
                // errors on the return value.
                ret.AddError(e);
            }
            return ret;
        }

        /// <summary>
        /// Validation still requires a process object or id. The filter parameters, name and
        /// activityId, are optional narrowing criteria.
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "Activity")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<Api.Configuration.Activity[]> Get([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster
            , [Pipeline][ParamSet("ByObject")] ApiParameter<Capture.Core.Data.Api.Configuration.ActivityProcess> activityProcess
            , [Pipeline][ParamSet("ById")] ApiParameter<Guid?> activityProcessId
            , ApiParameter<string> name
            , ApiParameter<Guid?> activityId 
        )
        {
            ApiReturn<Api.Configuration.Activity[]> ret = new ApiReturn<Api.Configuration.Activity[]>();
            try
            {
                //Get parameters
                Capture.Core.Data.Contracts.Configuration.ICluster clusterPtr = cluster.GetApiParameterValue();
                Capture.Core.Data.Api.Configuration.ActivityProcess activityProcessPtr = activityProcess.GetApiParameterValue();
                Guid? activityProcessIdPtr = activityProcessId.GetApiParameterValue();
                string namePtr = name.GetApiParameterValue("");
                Guid? activityIdPtr = activityId.GetApiParameterValue();

                //Parameter validation
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (activityProcessPtr == null && !activityProcessIdPtr.HasValue)
                {
                    ret.AddError(new ArgumentException("ActivityProcess object or ActivityProcess Id required"));
                }

                //End if we have errors
                if (ret.HasErrors())
                    return ret;

                // Gives one process id to look up. When a DTO is passed, its Id replaces any id
                // argument.
                activityProcessIdPtr = activityProcessPtr != null ? activityProcessPtr.Id : activityProcessIdPtr;

                List<Api.Configuration.Activity> activities = new List<Api.Configuration.Activity>();

                // If the id has a value but no process matches, neither branch runs and the result
                // is an empty array.
                var process = clusterPtr.ActivityProcesses.SingleOrDefault(p => p.ID == activityProcessIdPtr);
                if(process != null)
                {
                    // An activity is included in three cases: neither an id nor a name was given,
                    // so every activity qualifies; an id was given and matches; or its name equals
                    // the given name after ToLower on both sides. The conditions are joined by OR,
                    // so giving an id and a name returns activities that match either one. For
                    // example, the name "scan" matches "Scan" and "SCAN".
                    foreach(Activity activity in process.Activities.Where(pa => (!activityIdPtr.HasValue && String.IsNullOrEmpty(namePtr)) || (activityIdPtr.HasValue && pa.ID == activityIdPtr) || pa.Name.ToLower().Equals(namePtr.ToLower())))
                    {
                        activities.Add(activity);
                    }
                }
                //If no activity process defined at all, then search all activities
                else if (!activityProcessIdPtr.HasValue)
                {
                    foreach (Activity activity in clusterPtr.AllActivities.Where(pa => (!activityIdPtr.HasValue && String.IsNullOrEmpty(namePtr)) || (activityIdPtr.HasValue && pa.ID == activityIdPtr) || pa.Name.ToLower().Equals(namePtr.ToLower())))
                    {
                        activities.Add(activity);
                    }
                }

                // Returns an empty array rather than null when nothing matches.
                ret.Payload = activities.ToArray();


            }
            catch(Exception e)
            {
                ret.AddError(e);
            }           
            return ret;
        }

        /// <summary>
        /// Updates one existing activity, found either from a DTO or by id. Each stored property is
        /// rewritten from Utility.Logic.SetHelper, given the DTO's current value and the matching
        /// argument.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "Activity")]
        public static ApiReturn<Api.Configuration.Activity> Set([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster 
            , [Pipeline][ParamSet("ByObject")] ApiParameter<Capture.Core.Data.Api.Configuration.Activity> activity
            , [Pipeline,ParamSet("ById")]ApiParameter<Guid?> activityId
            , ApiParameter<Guid?> positiveNextActivity
            , ApiParameter<Guid?> negativeNextActivity
            , ApiParameter<Guid?> activityDefinitionId
            , ApiParameter<short?> retryCount
            , ApiParameter<string> metaData
            , ApiParameter<string> activityParameters
            , ApiParameter<string> routingExpression
        )
        {
            ApiReturn<Api.Configuration.Activity> ret = new ApiReturn<Api.Configuration.Activity>();
            try
            {
                //Get parameters
                Capture.Core.Data.Contracts.Configuration.ICluster clusterPtr = cluster.GetApiParameterValue();
                Capture.Core.Data.Api.Configuration.Activity activityPtr = activity.GetApiParameterValue();
                Guid? activityIdPtr = activityId.GetApiParameterValue();
                Guid? positiveNextActivityPtr = positiveNextActivity.GetApiParameterValue();
                Guid? negativeNextActivityPtr = negativeNextActivity.GetApiParameterValue();
                // Unlike Add, no defaults are applied here. An omitted argument stays null and is
                // passed to SetHelper as null.
                short? retryCountPtr = retryCount.GetApiParameterValue();
                string metaDataPtr = metaData.GetApiParameterValue();
                string activityParametersPtr = activityParameters.GetApiParameterValue();
                string routingExpressionPtr = routingExpression.GetApiParameterValue();

                //Parameter validation
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (activityPtr == null && !activityIdPtr.HasValue)
                {
                    ret.AddError(new ArgumentException("ActivityProcess object or ActivityProcess Id required"));
                }

                //End if we have errors
                if (ret.HasErrors())
                    return ret;

                Activity rec = null;
                if(activityPtr == null)
                {
                    // Single throws when no activity has the id. That exception is caught and
                    // returned as an error, not as a separate "not found" message.
                    rec = (Activity) clusterPtr.AllActivities.Single(a => a.ID == activityIdPtr);
                }
                else
                {
                    rec = (Activity) clusterPtr.AllActivities.Single(a => a.ID == activityPtr.Id);
                }

                if(activityPtr == null)
                {
                    // In a ById call, a DTO is built from the stored record, so the SetHelper
                    // calls below have current values to work with.
                    activityPtr = new Api.Configuration.Activity(rec);
                }

                //Test if references are valid
                Contracts.Configuration.IActivityProcess domainActivityProcess = clusterPtr.ActivityProcesses.SingleOrDefault(ap => ap.ID == rec.ActivityProcessID);
                if (domainActivityProcess == null)
                {
                    ret.AddError(new Exception("No ActivityProcess exists for Activity"));
                    return ret;
                }
                // This follows the same rule as in Add: null or Guid.Empty skips the check, and
                // any other id must belong to an activity in this same process.
                if (positiveNextActivityPtr != null && positiveNextActivityPtr != Guid.Empty)
                {
                    if (clusterPtr.AllActivities.SingleOrDefault(a => a.ID == positiveNextActivityPtr && a.ActivityProcessID == domainActivityProcess.ID) == null)
                    {
                        ret.AddError(new Exception("Attempting to add positive next Activity which does not exist on the current ActivityProcess."));
                        return ret;
                    }
                }
                if (negativeNextActivityPtr != null && negativeNextActivityPtr != Guid.Empty)
                {
                    if (clusterPtr.AllActivities.SingleOrDefault(a => a.ID == negativeNextActivityPtr && a.ActivityProcessID == domainActivityProcess.ID) == null)
                    {
                        ret.AddError(new Exception("Attempting to add positive next Activity which does not exist on the current ActivityProcess."));
                        return ret;
                    }
                }

                // Every property is set on the record first and then persisted together by the
                // single UpdateInDB call. If a SetProperty call throws, nothing is written to the
                // database.
                rec.SetProperty("PositiveNextActivity", Utility.Logic.SetHelper(activityPtr.PositiveNextActivity, positiveNextActivityPtr));
                rec.SetProperty("NegativeNextActivity", Utility.Logic.SetHelper(activityPtr.NegativeNextActivity, negativeNextActivityPtr));
                rec.SetProperty("RetryCount", Utility.Logic.SetHelper(activityPtr.RetryCount, retryCountPtr));
                rec.SetProperty("RoutingExpression", Utility.Logic.SetHelper(activityPtr.RoutingExpression, routingExpressionPtr));
                // The definition id is read straight from its argument instead of a local, with no
                // default, so an omitted value reaches SetHelper as null.
                rec.SetProperty("DefinitionID", Utility.Logic.SetHelper(activityPtr.DefinitionID, activityDefinitionId.GetApiParameterValue()));
                rec.SetProperty("ActivityParameters", Utility.Logic.SetHelper(activityPtr.ActivityParameters, activityParametersPtr));
                rec.SetProperty("MetaData", Utility.Logic.SetHelper(activityPtr.MetaData, metaDataPtr));
                rec.UpdateInDB();
                // By this point activityPtr is never null, because the ById path built one above.
                // The DTO is therefore always refreshed from the updated record.
                if (activityPtr != null)
                    Capture.Core.Data.Api.Configuration.Activity.Replace(rec, activityPtr);
                ret.Payload = rec;

            }
            catch (Exception e)
            {
                ret.AddError(e);
            }
            return ret;
        }

        /// <summary>
        /// Deletes one activity, identified by a DTO or by an id. The return carries only errors
        /// and no payload.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "Activity")]
        public static ApiReturn Remove([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster 
            , [Pipeline][ParamSet("ByObject")] ApiParameter<Capture.Core.Data.Api.Configuration.Activity> activity
            , [Pipeline,ParamSet("ById")]ApiParameter<Guid?> activityId
        )
        {
            ApiReturn<Api.Configuration.Activity> ret = new ApiReturn<Api.Configuration.Activity>();
            try
            {
                //Get parameters
                Capture.Core.Data.Contracts.Configuration.ICluster clusterPtr = cluster.GetApiParameterValue();
                Capture.Core.Data.Api.Configuration.Activity activityPtr = activity.GetApiParameterValue();
                Guid? activityIdPtr = activityId.GetApiParameterValue();

                //Parameter validation
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (activityPtr == null && !activityIdPtr.HasValue)
                {
                    ret.AddError(new ArgumentException("ActivityProcess object or ActivityProcess Id required"));
                }

                //End if we have errors
                if (ret.HasErrors())
                    return ret;

                Activity domainActivity = null;

                // The ById path uses FirstOrDefault and reports an unknown id with an explicit
                // message. The ByObject path below uses Single, so an unknown DTO id throws and is
                // reported through the catch block.
                if (activityPtr == null && activityIdPtr.HasValue)
                {
                    domainActivity = (Activity)clusterPtr.AllActivities.FirstOrDefault(a => a.ID == activityIdPtr);
                    if (domainActivity == null)
                    {
                        ret.AddError(new Exception(string.Format("Invalid ActivityId: {0}", activityIdPtr)));
                        return ret;
                    }
                }
                else
                {
                    domainActivity = (Activity)clusterPtr.AllActivities.Single(a => a.ID == activityPtr.Id);
                }
          
                // Single throws if the activity's ActivityProcessID matches no process, or more
                // than one.
                ActivityProcess domainActivityProcess = (ActivityProcess)clusterPtr.ActivityProcesses.Single(p => p.ID == domainActivity.ActivityProcessID);
                Contracts.Configuration.IActivity activityToRemove = domainActivityProcess.Activities.Single(a => a.ID == domainActivity.ID);
                // The activity is taken out of the process's in-memory collection before
                // RemoveFromDB runs. If the database call throws, the in-memory removal has
                // already happened and the exception is returned as an error.
                domainActivityProcess.Activities.Remove(activityToRemove);
                domainActivity.RemoveFromDB();
            }
            catch (Exception e)
            {
                // Because the method returns the base ApiReturn, callers see only the collected
                // errors, whether from validation, lookups or the database.
                ret.AddError(e);
            }
            return ret;
        }        
    }
}

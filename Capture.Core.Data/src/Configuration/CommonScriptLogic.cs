/*
 * Exposes PowerShell Add, Get, Set and Remove commands for common scripts. The scripts live both
 * in the database and in the cluster's in-memory CommonScripts collection. Each method unpacks its
 * parameters, records missing required values as ArgumentNullException errors and returns early if
 * any exist. Any exception thrown later is caught into the returned ApiReturn, so callers inspect
 * errors instead of catching. Add and Remove change the database first and the collection second.
 * Get reads only the collection. Set changes the object held in the collection and then writes it
 * to the database.
 */
using System;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Utility;
using ApiCommonScript = Capture.Core.Data.Api.Configuration.CommonScript;
using ApiGenerator.Contracts.GenerationAttributes;

namespace Capture.Core.Data.Configuration
{
    [GenerateApi(ApiTarget.Powershell)]
    public class CommonScriptLogic
    {
        [ApiMethod(Verb = "Add", Noun = "CommonScript")]
        [DefaultParamSet(ParamSet = "none")]
        public static ApiReturn<ApiCommonScript> Add([SessionInject] ApiParameter<ICluster> cluster, ApiParameter<Guid?> id, [Required] ApiParameter<string> scriptBlock, [Required, ParamSet("ByObject")] ApiParameter<Api.Configuration.Worker> worker, [Required, ParamSet("ById")] ApiParameter<short?> workerId, ApiParameter<bool?> active, [Required] ApiParameter<string> name)
        {
            var retVal = new ApiReturn<ApiCommonScript>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue<ICluster>();
                var idPtr = id.GetApiParameterValue<Guid?>();
                // The empty string is the fallback when the parameter carries no value.
                var scriptBlockPtr = scriptBlock.GetApiParameterValue<string>("");
                var workerPtr = worker.GetApiParameterValue<Api.Configuration.Worker>();
                var workerIdPtr = workerId.GetApiParameterValue<short?>();
                var activePtr = active.GetApiParameterValue<bool?>();
                var namePtr = name.GetApiParameterValue<string>("");

                if (clusterPtr == null) retVal.AddError(new ArgumentNullException("cluster"));

                if (retVal.HasErrors()) return retVal;

                // An explicit workerId wins over the worker object here, while Set gives the
                // worker object priority.
                if ((workerIdPtr == null) && (workerPtr != null))
                {
                    workerIdPtr = (short)workerPtr.Id;
                }

                // baseId is passed as null, so BaseId equals the new ID. A missing worker id
                // becomes 0 and a missing active flag becomes true.
                var commonScript = new CommonScript(clusterPtr.CoreDB, idPtr, null, namePtr, scriptBlockPtr, workerIdPtr ?? 0, activePtr ?? true);
                // The database insert happens before the collection add. If AddToDB throws, the
                // cluster collection stays unchanged and the error lands in retVal.
                commonScript.AddToDB();
                clusterPtr.CommonScripts.Add(commonScript);
                retVal.Payload = (ApiCommonScript)commonScript;
            }
            catch (Exception ex)
            {
                retVal.AddError(ex);
            }

            return retVal;
        }

        [ApiMethod(Verb = "Get", Noun = "CommonScript")]
        [DefaultParamSet(ParamSet = "none")]
        public static ApiReturn<ApiCommonScript[]> Get([SessionInject] ApiParameter<ICluster> cluster, ApiParameter<Guid?> id, [ParamSet("ByObject")] ApiParameter<Api.Configuration.Worker> worker, [ParamSet("ById")] ApiParameter<short?> workerId, ApiParameter<bool?> active, ApiParameter<string> name)
        {
            var retVal = new ApiReturn<ApiCommonScript[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue<ICluster>();

                var idPtr = id.GetApiParameterValue<Guid?>();
                var workerPtr = worker.GetApiParameterValue<Api.Configuration.Worker>();
                var workerIdPtr = workerId.GetApiParameterValue<short?>();
                var activePtr = active.GetApiParameterValue<bool?>();
                var namePtr = name.GetApiParameterValue<string>("");
                if (clusterPtr == null) retVal.AddError(new ArgumentNullException("cluster"));

                if (retVal.HasErrors()) return retVal;

                // All filters are combined with AND. The name match is a case-insensitive
                // substring test, e.g. "back" matches "Nightly Backup". If both a worker object
                // and a workerId are given, a script must match both.
                var scripts = clusterPtr.CommonScripts.Where(cs =>
                    (!idPtr.HasValue || cs.ID == idPtr.GetValueOrDefault()) &&
                    (String.IsNullOrEmpty(namePtr) || cs.Name.ToLower().Contains(namePtr.ToLower())) &&
                    ((workerPtr == null || cs.WorkerId == workerPtr.Id) &&
                    (workerIdPtr == null || cs.WorkerId == workerIdPtr)));

                // The active filter runs after casting to CommonScript. An element of another type
                // makes Cast throw, and the catch turns that into an error in retVal.
                retVal.Payload = scripts.Cast<CommonScript>().Where(cs => !activePtr.HasValue || cs.Active == activePtr.Value).Select(cs => (ApiCommonScript)cs).ToArray();
            }
            catch (Exception ex)
            {
                retVal.AddError(ex);
            }

            return retVal;
        }

        [ApiMethod(Verb = "Set", Noun = "CommonScript")]
        public static ApiReturn<ApiCommonScript> Set([SessionInject] ApiParameter<ICluster> cluster, [ParamSet("ByObject")] ApiParameter<ApiCommonScript> commonScript, [ParamSet("ById")] ApiParameter<Guid?> commonScriptId, ApiParameter<string> scriptBlock, [ParamSet("ByObject")] ApiParameter<Api.Configuration.Worker> worker, [ParamSet("ById")] ApiParameter<short?> workerId, ApiParameter<bool?> active)
        {
            var retVal = new ApiReturn<ApiCommonScript>();

            try
            {
                var clusterPtr = cluster.GetApiParameterValue<ICluster>();
                var commonScriptPtr = commonScript.GetApiParameterValue<ApiCommonScript>();
                var commonScriptIdPtr = commonScriptId.GetApiParameterValue<Guid?>();
                var scriptBlockPtr = scriptBlock.GetApiParameterValue<string>();
                var workerPtr = worker.GetApiParameterValue<Api.Configuration.Worker>();
                var workerIdPtr = workerId.GetApiParameterValue<short?>();
                var activePtr = active.GetApiParameterValue<bool?>();
                if (clusterPtr == null)
                    retVal.AddError(new ArgumentNullException("cluster"));

                // At least one way of identifying the script is required; when both are missing,
                // an error is recorded for each.
                if ((commonScriptPtr == null) && (commonScriptIdPtr == null))
                {
                    retVal.AddError(new ArgumentNullException("commonScript"));
                    retVal.AddError(new ArgumentNullException("commonScriptId"));
                }

                if (retVal.HasErrors()) return retVal;

                // A supplied worker object overrides workerId.
                workerIdPtr = workerPtr != null ? (short)workerPtr.Id : workerIdPtr;

                // The object's Id takes precedence over a separately given commonScriptId.
                commonScriptIdPtr = commonScriptPtr != null ? commonScriptPtr.Id : commonScriptIdPtr;
                // If no script has this id, the result is null and the property updates below
                // throw; the catch records that exception in retVal.
                var commonScriptConcrete = clusterPtr.CommonScripts.SingleOrDefault(cs => cs.ID == commonScriptIdPtr) as CommonScript;

                // When the script is addressed by id, the stored script's current values serve as
                // the baseline passed to SetHelper.
                if (commonScriptPtr == null) commonScriptPtr = (ApiCommonScript)commonScriptConcrete;

                // Name is not changeable here; only ScriptBlock, WorkerId and Active are updated.
                commonScriptConcrete.SetProperty("ScriptBlock", commonScriptPtr.ScriptBlock.SetHelper(scriptBlockPtr));
                commonScriptConcrete.SetProperty("WorkerId", commonScriptPtr.WorkerId.SetHelper(workerIdPtr));
                commonScriptConcrete.SetProperty("Active", commonScriptPtr.Active.SetHelper(activePtr));

                // The database is written once, after all three properties are set.
                commonScriptConcrete.UpdateInDB();

                if (commonScriptPtr != null)
                {
                    ApiCommonScript.Replace(commonScriptConcrete, commonScriptPtr);
                }

                retVal.Payload = (ApiCommonScript)commonScriptConcrete;
            }
            catch (Exception ex)
            {
                retVal.AddError(ex);
            }

            return retVal;
        }

        [ApiMethod(Verb = "Remove", Noun = "CommonScript")]
        public static ApiReturn<ApiCommonScript> Remove([SessionInject] ApiParameter<ICluster> cluster, [ParamSet("ByObject")] ApiParameter<ApiCommonScript> commonScript, [ParamSet("ById")] ApiParameter<Guid?> commonScriptId)
        {
            var retVal = new ApiReturn<ApiCommonScript>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue<ICluster>();
                var commonScriptPtr = commonScript.GetApiParameterValue<ApiCommonScript>();
                var commonScriptIdPtr = commonScriptId.GetApiParameterValue<Guid?>();

                if (clusterPtr == null) retVal.AddError(new ArgumentNullException("cluster"));

                if ((commonScriptPtr == null) && (commonScriptIdPtr == null))
                {
                    retVal.AddError(new ArgumentNullException("commonScript"));
                    retVal.AddError(new ArgumentNullException("commonScriptId"));
                }

                if (retVal.HasErrors()) return retVal;

                commonScriptIdPtr = commonScriptPtr != null ? commonScriptPtr.Id : commonScriptIdPtr;
                // Single throws if no script, or more than one, has the id; the catch reports this
                // as an error.
                var commonScriptConcrete = (CommonScript)clusterPtr.CommonScripts.Single(cs => cs.ID == commonScriptIdPtr);
                // The database row is removed before the collection entry, so a failed database
                // removal leaves the script in the cluster collection.
                commonScriptConcrete.RemoveFromDB();
                clusterPtr.CommonScripts.Remove(commonScriptConcrete);

                // The removed script is returned in API form so callers can see what was deleted.
                retVal.Payload = (ApiCommonScript)commonScriptConcrete;
            }
            catch (Exception ex)
            {
                retVal.AddError(ex);
            }

            return retVal;
        }
    }
}

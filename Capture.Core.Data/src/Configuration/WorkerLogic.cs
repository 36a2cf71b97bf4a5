using System;
using System.Linq;
using System.Threading;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Contracts.Configuration;
using ApiWorker = Capture.Core.Data.Api.Configuration.Worker;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// The workers of the cluster: a worker service (machine:service) that serves one role with its threads, job threads and
    /// poll interval (seconds); its profile holds the hours it runs.
    /// </summary>
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
    public class WorkerLogic
    {
        [ApiMethod(Verb = "Add", Noun = "Worker")]
        public static ApiReturn<ApiWorker> Add(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Required] ApiParameter<Api.Configuration.Role> role,
            ApiParameter<short> workflowThreads,
            ApiParameter<int> pollingInterval,
            ApiParameter<short> jobThreads,
            [Required] ApiParameter<string> machineName,
            [Required] ApiParameter<string> serviceName,
            ApiParameter<string> hoursToRun = null)
        {
            var ret = new ApiReturn<ApiWorker>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var rolePtr = role.GetApiParameterValue();
                var machineNamePtr = machineName.GetApiParameterValue();
                var serviceNamePtr = serviceName.GetApiParameterValue();

                if (clusterPtr == null)
                    ret.AddError(new ArgumentNullException("cluster"));
                if (rolePtr == null)
                    ret.AddError(new ArgumentNullException("role"));
                if (string.IsNullOrWhiteSpace(machineNamePtr))
                    ret.AddError(new ArgumentNullException("machineName"));
                if (string.IsNullOrWhiteSpace(serviceNamePtr))
                    ret.AddError(new ArgumentNullException("serviceName"));
                if (ret.HasErrors())
                    return ret;

                var domainRole = clusterPtr.Roles.SingleOrDefault(r => r.ID == rolePtr.Id);
                if (domainRole == null)
                {
                    ret.AddError(new Exception(string.Format("Role not found for Id: {0}", rolePtr.Id)));
                    return ret;
                }

                var worker = new Worker(clusterPtr.CoreDB, machineNamePtr, serviceNamePtr, domainRole.ID,
                    workflowThreads.GetApiParameterValue((short)domainRole.DefaultActivityProcessThreads),
                    jobThreads.GetApiParameterValue((short)domainRole.DefaultJobThreads),
                    pollingInterval.GetApiParameterValue(domainRole.DefaultPollInterval), hoursToRun.GetApiParameterValue());
                worker.AddToDB();
                clusterPtr.Workers.Add(worker);
                ret.Payload = worker;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        [ApiMethod(Verb = "Get", Noun = "Worker")]
        public static ApiReturn<ApiWorker[]> Get([SessionInject] ApiParameter<ICluster> cluster, ApiParameter<int?> id = null,
            ApiParameter<string> machineName = null, ApiParameter<string> serviceName = null)
        {
            var ret = new ApiReturn<ApiWorker[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var idPtr = id.GetApiParameterValue();
                var machineNamePtr = machineName.GetApiParameterValue();
                var serviceNamePtr = serviceName.GetApiParameterValue();

                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                    return ret;
                }

                ret.Payload = clusterPtr.Workers.Where(w => (!idPtr.HasValue || w.ID == idPtr)
                        && (string.IsNullOrWhiteSpace(machineNamePtr) || w.MachineName == machineNamePtr)
                        && (string.IsNullOrWhiteSpace(serviceNamePtr) || w.ServiceName == serviceNamePtr))
                    .Select(w => (ApiWorker)(Worker)w).ToArray();
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        [ApiMethod(Verb = "Set", Noun = "Worker")]
        public static ApiReturn<ApiWorker> Set([SessionInject] ApiParameter<ICluster> cluster, [Required, Pipeline] ApiParameter<ApiWorker> worker)
        {
            var ret = new ApiReturn<ApiWorker>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var workerPtr = worker.GetApiParameterValue();
                var domainWorker = Find(ret, clusterPtr, workerPtr != null ? (int?)workerPtr.Id : null);
                if (domainWorker == null)
                    return ret;

                domainWorker.SetProperty("MachineName", workerPtr.MachineName);
                domainWorker.SetProperty("ServiceName", workerPtr.ServiceName);
                domainWorker.SetProperty("RoleID", workerPtr.RoleID);
                domainWorker.SetProperty("Threads", workerPtr.Threads);
                domainWorker.SetProperty("JobThreads", workerPtr.JobThreads);
                domainWorker.SetProperty("PollInterval", workerPtr.PollInterval);
                domainWorker.SetProperty("Profile", workerPtr.Profile);
                domainWorker.UpdateInDB();
                ApiWorker.Replace(domainWorker, workerPtr);
                ret.Payload = domainWorker;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        [ApiMethod(Verb = "Remove", Noun = "Worker")]
        public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster, [Required, Pipeline] ApiParameter<ApiWorker> worker)
        {
            var ret = new ApiReturn();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var workerPtr = worker.GetApiParameterValue();
                var domainWorker = Find(ret, clusterPtr, workerPtr != null ? (int?)workerPtr.Id : null);
                if (domainWorker == null)
                    return ret;

                domainWorker.RemoveFromDB();
                clusterPtr.Workers.Remove(domainWorker);
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// Tells the worker to read its configuration again: a directive for machine:service. With waitForConfirmation, waits
        /// until the worker has marked it received, for two of its poll intervals at most; the payload says whether it did.
        /// </summary>
        [ApiMethod(Verb = "Sync", Noun = "Worker")]
        public static ApiReturn<bool> Sync([SessionInject] ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet("ByObject")] ApiParameter<ApiWorker> worker = null,
            [ParamSet("ById")] ApiParameter<int?> workerId = null,
            ApiParameter<bool?> waitForConfirmation = null)
        {
            var ret = new ApiReturn<bool>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var workerPtr = worker.GetApiParameterValue();
                var domainWorker = Find(ret, clusterPtr, workerPtr != null ? workerPtr.Id : workerId.GetApiParameterValue());
                if (domainWorker == null)
                    return ret;

                var target = string.Format("{0}:{1}", domainWorker.MachineName, domainWorker.ServiceName);
                var posted = SystemDirectiveLogic.Add((Cluster)clusterPtr, target, "refreshworkerconfig");
                ret.AppendOutputRecords(posted.OutputRecords);
                if (posted.HasErrors())
                    return ret;

                ret.Payload = true;
                if (waitForConfirmation.GetApiParameterValue() == true)
                {
                    var deadline = DateTime.UtcNow.AddSeconds(2 * Math.Max(domainWorker.PollInterval, 1));
                    while (!(ret.Payload = clusterPtr.CoreDB.GetSystemDirectives(clusterPtr.CoreDB, target, true).Any(d => d.ID == posted.Payload))
                        && DateTime.UtcNow < deadline)
                    {
                        Thread.Sleep(250);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// The cluster's worker of the given id; null, with the error added, when there is none.
        /// </summary>
        private static Worker Find(ApiReturn ret, ICluster cluster, int? id)
        {
            if (cluster == null)
                ret.AddError(new ArgumentNullException("cluster"));
            if (!id.HasValue)
                ret.AddError(new ArgumentNullException("worker"));
            if (ret.HasErrors())
                return null;

            var domainWorker = cluster.Workers.SingleOrDefault(w => w.ID == id) as Worker;
            if (domainWorker == null)
                ret.AddError(new Exception(string.Format("Worker not found for Id: {0}", id)));
            return domainWorker;
        }
    }
}

using System;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Contracts.Configuration;
using ApiRole = Capture.Core.Data.Api.Configuration.Role;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// The roles of the cluster: a step definition names the role whose workers run it, and a worker serves one role, taking
    /// the role's default threads and poll interval unless it names its own.
    /// </summary>
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
    public class RoleLogic
    {
        [ApiMethod(Verb = "Add", Noun = "Role")]
        public static ApiReturn<ApiRole> Add(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<int?> defaultWorkflowThreads = null,
            ApiParameter<int?> defaultPollingInterval = null,
            [Required] ApiParameter<string> name = null,
            ApiParameter<int?> defaultJobThreads = null)
        {
            var ret = new ApiReturn<ApiRole>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var namePtr = name.GetApiParameterValue();

                if (clusterPtr == null)
                    ret.AddError(new ArgumentNullException("cluster"));
                if (string.IsNullOrWhiteSpace(namePtr))
                    ret.AddError(new ArgumentNullException("name"));
                if (ret.HasErrors())
                    return ret;

                var role = new Role(clusterPtr.CoreDB, Guid.NewGuid(), namePtr, defaultWorkflowThreads.GetApiParameterValue() ?? 0,
                    defaultJobThreads.GetApiParameterValue() ?? 0, defaultPollingInterval.GetApiParameterValue() ?? 0);
                role.AddToDB();
                clusterPtr.Roles.Add(role);
                ret.Payload = role;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        [ApiMethod(Verb = "Get", Noun = "Role")]
        public static ApiReturn<ApiRole[]> Get([SessionInject] ApiParameter<ICluster> cluster, ApiParameter<Guid?> id = null, ApiParameter<string> name = null)
        {
            var ret = new ApiReturn<ApiRole[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var idPtr = id.GetApiParameterValue();
                var namePtr = name.GetApiParameterValue();

                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                    return ret;
                }

                ret.Payload = clusterPtr.Roles.Where(r => (!idPtr.HasValue || r.ID == idPtr) && (string.IsNullOrWhiteSpace(namePtr) || r.Name == namePtr))
                    .Select(r => (ApiRole)(Role)r).ToArray();
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        [ApiMethod(Verb = "Set", Noun = "Role")]
        public static ApiReturn<ApiRole> Set([SessionInject] ApiParameter<ICluster> cluster, [Required, Pipeline] ApiParameter<ApiRole> role)
        {
            var ret = new ApiReturn<ApiRole>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var rolePtr = role.GetApiParameterValue();

                var domainRole = Find(ret, clusterPtr, rolePtr);
                if (domainRole == null)
                    return ret;

                domainRole.SetProperty("Name", rolePtr.Name);
                domainRole.SetProperty("DefaultActivityProcessThreads", rolePtr.DefaultActivityProcessThreads);
                domainRole.SetProperty("DefaultJobThreads", rolePtr.DefaultJobThreads);
                domainRole.SetProperty("DefaultPollInterval", rolePtr.DefaultPollInterval);
                domainRole.UpdateInDB();
                ApiRole.Replace(domainRole, rolePtr);
                ret.Payload = domainRole;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// Removes a role that no step definition and no worker names: their work would be left without a role.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "Role")]
        public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster, [Required, Pipeline] ApiParameter<ApiRole> role)
        {
            var ret = new ApiReturn();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var domainRole = Find(ret, clusterPtr, role.GetApiParameterValue());
                if (domainRole == null)
                    return ret;

                if (clusterPtr.ActivityDefinitions.Any(d => d.RoleID == domainRole.ID) || clusterPtr.Workers.Any(w => w.RoleID == domainRole.ID))
                {
                    ret.AddError(new Exception(string.Format("Cannot remove Role {0}: step definitions or workers still use it.", domainRole.Name)));
                    return ret;
                }
                domainRole.RemoveFromDB();
                clusterPtr.Roles.Remove(domainRole);
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// The cluster's role of the given one's id; null, with the error added, when there is none.
        /// </summary>
        private static Role Find(ApiReturn ret, ICluster cluster, ApiRole role)
        {
            if (cluster == null)
                ret.AddError(new ArgumentNullException("cluster"));
            if (role == null)
                ret.AddError(new ArgumentNullException("role"));
            if (ret.HasErrors())
                return null;

            var domainRole = cluster.Roles.SingleOrDefault(r => r.ID == role.Id) as Role;
            if (domainRole == null)
                ret.AddError(new Exception(string.Format("Role not found for Id: {0}", role.Id)));
            return domainRole;
        }
    }
}

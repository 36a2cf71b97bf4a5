using System;
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Configuration.Databases
{
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
    public class DatabaseInformationLogic
    {
        /// <summary>
        /// The cluster's databases: the core database, then its cache, monitor and reporting databases.
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "DatabaseInformation")]
        public static ApiReturn<DatabaseInformation[]> Get([SessionInject] ApiParameter<ICluster> cluster)
        {
            var ret = new ApiReturn<DatabaseInformation[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                    return ret;
                }

                var databases = new List<DatabaseInformation> { new DatabaseInformation(DatabaseType.Configuration, null, clusterPtr.CoreDB.ConnectionString) };
                databases.AddRange(clusterPtr.CacheDatabases.Select(d => new DatabaseInformation(DatabaseType.Cache, d.ID, new CacheDB((CacheDatabase)d).ConnectionString)));
                databases.AddRange(clusterPtr.MonitorDatabases.Select(d => new DatabaseInformation(DatabaseType.Monitoring, d.ID, d.BuildConnectionString())));
                databases.AddRange(clusterPtr.ReportingDatabases.Select(d => new DatabaseInformation(DatabaseType.Reporting, d.ID, d.BuildConnectionString())));
                ret.Payload = databases.ToArray();
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }
    }
}

using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(ServiceEndpoint))]
    [ManagementClass("ServiceEndpoints", true)]
    public class ServiceEndpoint : ManagementObject<int>, IServiceEndpoint
    {
        [ManagementProperty]
        [DataMember]
        public string MachineName { get; set; }

        [ManagementProperty]
        [DataMember]
        public string ServiceName { get; set; }

        [ManagementProperty]
        [DataMember]
        public string TempDirectory { get; set; }

        [ManagementProperty]
        [DataMember]
        public int MonitorDatabaseID { get; set; }

        public ServiceEndpoint()
        {
        }

        public ServiceEndpoint(IServiceEndpoint serviceEndpoint)
        {
            if (serviceEndpoint.ManagementDb != null)
            {
                ManagementDb = new ManagementDB(serviceEndpoint.ManagementDb.ConnectionString);
            }
            ID = serviceEndpoint.ID;
            MachineName = serviceEndpoint.MachineName;
            ServiceName = serviceEndpoint.ServiceName;
            TempDirectory = serviceEndpoint.TempDirectory;
            MonitorDatabaseID = serviceEndpoint.MonitorDatabaseID;
        }

        public ServiceEndpoint(ICoreDB coreDb, string machineName, string serviceName)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            MachineName = machineName;
            ServiceName = serviceName;
        }
    }
}

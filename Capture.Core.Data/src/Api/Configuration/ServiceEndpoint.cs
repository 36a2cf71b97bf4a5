using Capture.Core.Data.Contracts.Configuration;
using System;
using ServiceEndpointDto = Capture.Core.Data.Configuration.ServiceEndpoint;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class ServiceEndpoint
    {
        public int Id { get; set; }
        public string MachineName { get; set; }
        public string ServiceName { get; set; }
        public string TempDirectory { get; set; }
        public int MonitorDatabaseID { get; set; }

        public ServiceEndpoint() { }

        internal ServiceEndpoint(IServiceEndpoint serviceEndpoint)
        {
            Replace(serviceEndpoint, this);
        }

        internal static void Replace(IServiceEndpoint serviceEndpoint, ServiceEndpoint oldServiceEndpoint)
        {
            oldServiceEndpoint.Id = serviceEndpoint.ID;
            oldServiceEndpoint.MachineName = serviceEndpoint.MachineName;
            oldServiceEndpoint.ServiceName = serviceEndpoint.ServiceName;
            oldServiceEndpoint.TempDirectory = serviceEndpoint.TempDirectory;
            oldServiceEndpoint.MonitorDatabaseID = serviceEndpoint.MonitorDatabaseID;
        }

        public static implicit operator ServiceEndpoint(ServiceEndpointDto serviceEndpoint)
        {
            return new ServiceEndpoint(serviceEndpoint);
        }
    }
}

/*
 * Describes a service endpoint as an int-keyed management object: machine and service name, a temp
 * directory, and an int MonitorDatabaseID, the same type as IMonitorDatabase's ID.
 */
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
    public interface IServiceEndpoint : IManagementObject<int>
    {
        [ManagementProperty]
        string MachineName { get; set; }
        [ManagementProperty]
        string ServiceName { get; set; }
        [ManagementProperty]
        string TempDirectory { get; set; }
        [ManagementProperty]
        int MonitorDatabaseID { get; set; }
    }
}

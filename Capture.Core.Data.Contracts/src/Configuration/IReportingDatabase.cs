/*
 * Describes a reporting database as an int-keyed management object with the same connection fields
 * as IMonitorDatabase except the Active flag, plus BuildConnectionString.
 */
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
    public interface IReportingDatabase : IManagementObject<int>
    {
        [ManagementProperty]
        string Server { get; set; }
        [ManagementProperty]
        string Instance { get; set; }
        [ManagementProperty]
        string Port { get; set; }
        [ManagementProperty]
        string Name { get; set; }
        [ManagementProperty]
        string UserName { get; set; }
        [ManagementProperty]
        string Password { get; set; }
        [ManagementProperty]
        string DbPostPend { get; set; }
        /// <summary>
        /// Hides the inherited ID with new; both declarations carry SQLIdentity.
        /// </summary>
        [ManagementProperty(ManagementPropertyType.SQLIdentity)]
        new int ID { get; set; }

        string BuildConnectionString();
    }
}

/*
 * Describes a worker as an int-keyed management object: the machine and service it belongs to, its
 * role's Guid, thread and job thread counts, poll interval and a profile string.
 */
using System;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
    public interface IWorker : IManagementObject<int>
    {
        [ManagementProperty]
        string MachineName { get; set; }
        [ManagementProperty]
        string ServiceName { get; set; }
        [ManagementProperty]
        Guid RoleID { get; set; }
        /// <summary>
        /// Threads and JobThreads are short here, while IRole's matching defaults are int.
        /// </summary>
        [ManagementProperty]
        short Threads { get; set; }
        [ManagementProperty]
        short JobThreads { get; set; }
        [ManagementProperty]
        int PollInterval { get; set; }
        [ManagementProperty]
        string Profile { get; set; }
    }
}

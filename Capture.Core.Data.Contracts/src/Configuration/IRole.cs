/*
 * Describes a role as a Guid-keyed management object: a name, default counts for activity process
 * threads and job threads, and a default poll interval, all ints.
 */
using System;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
    public interface IRole : IManagementObject<Guid>
    {
        [ManagementProperty]
        string Name { get; set; }
        [ManagementProperty]
        int DefaultActivityProcessThreads { get; set; }
        [ManagementProperty]
        int DefaultJobThreads { get; set; }
        [ManagementProperty]
        int DefaultPollInterval { get; set; }
    }
}

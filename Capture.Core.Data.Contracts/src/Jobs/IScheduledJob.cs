/*
 * Describes a scheduled job as a work item: its id and names, its job script and schedule by Guid,
 * script block, parameters, limiter, scope, type, run times, flags and locking worker.
 */
using System;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.Contracts.Jobs
{
    public interface IScheduledJob : IWorkItem
    {
        Guid Id { get; set; }
        string Name { get; set; }
        string DisplayName { get; set; }
        Guid JobScriptId { get; set; }
        string JobScriptName { get; set; }
        Guid JobScheduleId { get; set; }
        string ScriptBlock { get; set; }
        DateTime LastRun { get; set; }
        string Parameters { get; set; }
        string Limiter { get; set; }
        JobScope Scope { get; set; }
        JobType Type { get; set; }
        DateTime NextRuntime { get; set; }
        bool Enabled { get; set; }
        bool SystemCreated { get; set; }
        /// <summary>
        /// A plain int here, unlike the nullable LockWorkerId on IWorkQueue.
        /// </summary>
        int LockedWorkerId { get; set; }
    }
}

/*
 * Represents a scheduled job: the script and schedule it uses, its run times, scope, type, status
 * and parameters. It is built from an IScheduledJob, updated in place by Replace, or produced from
 * the job record through an implicit conversion that calls the interface constructor. The
 * parameters are kept twice, as the Parameters string and as a ParameterList.
 */
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using System;
using ScheduledJobDto = Capture.Core.Data.Jobs.ScheduledJob;

namespace Capture.Core.Data.Api.Jobs
{
    [Serializable]
    public class ScheduledJob
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }

        public Guid JobScriptId { get; set; }
        public string JobScriptName { get; set; }
        public Guid JobScheduleId { get; set; }
        public string ScriptBlock { get; set; }
        public DateTime LastRun { get; set; }
        public string Limiter { get; set; }
        public JobScope Scope { get; set; }
        public JobType Type { get; set; }
        public DateTime NextRuntime { get; set; }
        public string Parameters { get; set; }
        /// <summary>
        /// Starts as a new empty ParameterList at declaration, so a default-constructed job has
        /// one; both copy paths overwrite it.
        /// </summary>
        public ParameterList ParameterList = new ParameterList();
        public bool Enabled { get; set; }

        public ItemStatus Status { get; set; }
        public bool SystemCreated { get; set; }

        public ScheduledJob() { }

        internal ScheduledJob(IScheduledJob scheduledJob)
        {
            JobScriptId = scheduledJob.JobScriptId;
            JobScriptName = scheduledJob.JobScriptName;
            Name = scheduledJob.Name;
            DisplayName = scheduledJob.DisplayName;
            JobScheduleId = scheduledJob.JobScheduleId;
            ScriptBlock = scheduledJob.ScriptBlock;
            Limiter = scheduledJob.Limiter;
            Scope = scheduledJob.Scope;
            Type = scheduledJob.Type;
            Id = scheduledJob.Id;
            Parameters = scheduledJob.Parameters;
            // The same Parameters value is assigned again here, relying on an implicit conversion
            // between the string and ParameterList forms. Both views therefore come from one
            // source and stay in step only when both are set together.
            ParameterList = scheduledJob.Parameters;
            LastRun = scheduledJob.LastRun;
            NextRuntime = scheduledJob.NextRuntime;
            Enabled = scheduledJob.Enabled;
            Status = scheduledJob.Status;
            SystemCreated = scheduledJob.SystemCreated;
        }

        /// <summary>
        /// Overwrites every property of oldScheduledJob in place and replaces its ParameterList
        /// object, so references to the previous list no longer reflect the job.
        /// </summary>
        public static void Replace(IScheduledJob scheduledJob, ScheduledJob oldScheduledJob)
        {
            oldScheduledJob.JobScriptId = scheduledJob.JobScriptId;
            oldScheduledJob.JobScriptName = scheduledJob.JobScriptName;
            oldScheduledJob.Name = scheduledJob.Name;
            oldScheduledJob.DisplayName = scheduledJob.DisplayName;
            oldScheduledJob.JobScheduleId = scheduledJob.JobScheduleId;
            oldScheduledJob.ScriptBlock = scheduledJob.ScriptBlock;
            oldScheduledJob.Limiter = scheduledJob.Limiter;
            oldScheduledJob.Scope = scheduledJob.Scope;
            oldScheduledJob.Type = scheduledJob.Type;
            oldScheduledJob.Id = scheduledJob.Id;
            oldScheduledJob.Parameters = scheduledJob.Parameters;
            oldScheduledJob.ParameterList = scheduledJob.Parameters;
            oldScheduledJob.LastRun = scheduledJob.LastRun;
            oldScheduledJob.NextRuntime = scheduledJob.NextRuntime;
            oldScheduledJob.Enabled = scheduledJob.Enabled;
            oldScheduledJob.Status = scheduledJob.Status;
            oldScheduledJob.SystemCreated = scheduledJob.SystemCreated;
        }

        /// <summary>
        /// A null record throws NullReferenceException in the constructor, which reads its members
        /// without checks.
        /// </summary>
        public static implicit operator ScheduledJob(ScheduledJobDto scheduledJob)
        {
            return new ScheduledJob(scheduledJob);
        }
    }
}

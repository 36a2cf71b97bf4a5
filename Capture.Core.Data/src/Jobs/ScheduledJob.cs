namespace Capture.Core.Data.Jobs
{
  using System;
  using System.Runtime.Serialization;

  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Data.WorkItems;

  /// <summary>
  /// A job script run on a job schedule; as a work item its GUID is its Id.
  /// </summary>
  [DataContract(IsReference = true)]
  [KnownType(typeof(ScheduledJob))]
  public class ScheduledJob : WorkItem, IScheduledJob
  {
    public override WorkItemType WorkItemType
    {
      get
      {
        return WorkItemType.Job;
      }
      set
      {
      }
    }

    public Guid Id
    {
      get { return this.GUID; }
      set { this.GUID = value; }
    }

    public string Name { get; set; }

    public string DisplayName { get; set; }

    public Guid JobScriptId { get; set; }

    public string JobScriptName { get; set; }

    public Guid JobScheduleId { get; set; }

    public string ScriptBlock { get; set; }

    public DateTime LastRun { get; set; }

    public string Parameters { get; set; }

    public string Limiter { get; set; }

    public JobScope Scope { get; set; }

    public JobType Type { get; set; }

    public DateTime NextRuntime { get; set; }

    public bool Enabled { get; set; }

    public bool SystemCreated { get; set; }

    public int LockedWorkerId { get; set; }
  }
}

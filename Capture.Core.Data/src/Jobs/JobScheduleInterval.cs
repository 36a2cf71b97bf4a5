namespace Capture.Core.Data.Jobs
{
  using System;

  using Capture.Core.Data.Access;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Data.Contracts.Management;

  [ManagementClass("Jobs_JobSchedulesInterval", false)]
  public class JobScheduleInterval : ManagementObject<Guid>, IJobScheduleInterval, IJobSchedulePart
  {
    public JobScheduleInterval()
    {
    }

    public JobScheduleInterval(ICluster cluster, TimeSpan interval, bool deleted, Guid parentJobScheduleId, Guid id = new Guid())
    {
      this.ManagementDb = new ManagementDB(cluster);
      this.ID = id != Guid.Empty ? id : Guid.NewGuid();
      this.Interval = interval;
      this.Deleted = deleted;
      this.ParentJobScheduleId = parentJobScheduleId;
    }

    public JobScheduleInterval(IJobScheduleInterval jobScheduleInterval)
    {
      this.ID = jobScheduleInterval.ID;
      this.Interval = jobScheduleInterval.Interval;
      this.Deleted = jobScheduleInterval.Deleted;
      this.ParentJobScheduleId = jobScheduleInterval.ParentJobScheduleId;
    }

    public JobScheduleInterval(ICluster cluster, Capture.Core.Data.Api.Jobs.JobScheduleInterval jobScheduleIntervalApi)
    {
      this.ManagementDb = new ManagementDB(cluster);
      this.ID = jobScheduleIntervalApi.Id;
      this.Interval = jobScheduleIntervalApi.Interval;
      this.Deleted = jobScheduleIntervalApi.Deleted;
      this.ParentJobScheduleId = jobScheduleIntervalApi.ParentJobScheduleId;
    }

    [ManagementProperty]
    public TimeSpan Interval { get; set; }

    [ManagementProperty]
    public bool Deleted { get; set; }

    [ManagementProperty]
    public Guid ParentJobScheduleId { get; set; }
  }
}

namespace Capture.Core.Data.Jobs
{
  using System;

  using Capture.Core.Data.Access;
  using Capture.Core.Data.Contracts.Access;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Data.Contracts.Management;

  [ManagementClass("Jobs_JobSchedulesWeekly", false)]
  public class JobScheduleWeekly : ManagementObject<Guid>, IJobScheduleWeekly, IJobSchedulePart
  {
    public JobScheduleWeekly()
    {
    }

    public JobScheduleWeekly(ICluster cluster, Day dayOfWeek, bool deleted, Guid parentJobScheduleId, Guid id = new Guid())
    {
      this.ManagementDb = new ManagementDB(cluster);
      this.ID = id != Guid.Empty ? id : Guid.NewGuid();
      this.DayOfWeek = dayOfWeek;
      this.Deleted = deleted;
      this.ParentJobScheduleId = parentJobScheduleId;
    }

    public JobScheduleWeekly(IJobScheduleWeekly jobScheduleWeekly)
    {
      this.ID = jobScheduleWeekly.ID;
      this.DayOfWeek = jobScheduleWeekly.DayOfWeek;
      this.Deleted = jobScheduleWeekly.Deleted;
      this.ParentJobScheduleId = jobScheduleWeekly.ParentJobScheduleId;
    }

    public JobScheduleWeekly(ICluster cluster, Capture.Core.Data.Api.Jobs.JobScheduleWeekly jobScheduleWeeklyApi)
    {
      this.ManagementDb = new ManagementDB(cluster);
      this.ID = jobScheduleWeeklyApi.Id;
      this.DayOfWeek = jobScheduleWeeklyApi.DayOfWeek;
      this.Deleted = jobScheduleWeeklyApi.Deleted;
      this.ParentJobScheduleId = jobScheduleWeeklyApi.ParentJobScheduleId;
    }

    [ManagementProperty]
    public Day DayOfWeek { get; set; }

    [ManagementProperty]
    public bool Deleted { get; set; }

    [ManagementProperty]
    public Guid ParentJobScheduleId { get; set; }
  }
}

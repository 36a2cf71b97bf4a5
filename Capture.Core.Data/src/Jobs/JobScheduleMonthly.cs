namespace Capture.Core.Data.Jobs
{
  using System;

  using Capture.Core.Data.Access;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Data.Contracts.Management;

  [ManagementClass("Jobs_JobSchedulesMonthly", false)]
  public class JobScheduleMonthly : ManagementObject<Guid>, IJobScheduleMonthly, IJobSchedulePart
  {
    public JobScheduleMonthly()
    {
    }

    public JobScheduleMonthly(ICluster cluster, int day, bool lastDay, bool deleted, Guid parentJobScheduleId, Guid id = new Guid())
    {
      this.ManagementDb = new ManagementDB(cluster);
      this.ID = id != Guid.Empty ? id : Guid.NewGuid();
      this.Day = day;
      this.LastDay = lastDay;
      this.Deleted = deleted;
      this.ParentJobScheduleId = parentJobScheduleId;
    }

    public JobScheduleMonthly(IJobScheduleMonthly jobScheduleMonthly)
    {
      this.ID = jobScheduleMonthly.ID;
      this.Day = jobScheduleMonthly.Day;
      this.LastDay = jobScheduleMonthly.LastDay;
      this.Deleted = jobScheduleMonthly.Deleted;
      this.ParentJobScheduleId = jobScheduleMonthly.ParentJobScheduleId;
    }

    public JobScheduleMonthly(ICluster cluster, Capture.Core.Data.Api.Jobs.JobScheduleMonthly jobScheduleMonthlyApi)
    {
      this.ManagementDb = new ManagementDB(cluster);
      this.ID = jobScheduleMonthlyApi.Id;
      this.Day = jobScheduleMonthlyApi.Day;
      this.LastDay = jobScheduleMonthlyApi.LastDay;
      this.Deleted = jobScheduleMonthlyApi.Deleted;
      this.ParentJobScheduleId = jobScheduleMonthlyApi.ParentJobScheduleId;
    }

    [ManagementProperty]
    public int Day { get; set; }

    [ManagementProperty]
    public bool LastDay { get; set; }

    [ManagementProperty]
    public bool Deleted { get; set; }

    [ManagementProperty]
    public Guid ParentJobScheduleId { get; set; }
  }
}

/*
 * Holds one daily time window, a start and an end time of day, that belongs to a parent job
 * schedule and carries a deleted flag, as a management object keyed by a Guid. Constructors build
 * it from a cluster, from a core database's connection string, from another IJobScheduleDaily or
 * from an API-layer daily schedule; the cluster and database ones also create the ManagementDB it
 * works through.
 */
namespace Capture.Core.Data.Jobs
{
  using System;

  using Capture.Core.Data.Access;
  using Capture.Core.Data.Contracts.Access;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Data.Contracts.Management;


  [ManagementClass("Jobs_JobSchedulesDaily", false)]
  public class JobScheduleDaily : ManagementObject<Guid>, IJobScheduleDaily, IJobSchedulePart
  {
    public JobScheduleDaily()
    {
    }

    public JobScheduleDaily(ICluster cluster, TimeSpan startTime, TimeSpan endTime, bool deleted, Guid parentJobScheduleId, Guid id = new Guid())
    {
      this.ManagementDb = new ManagementDB(cluster);
      // An omitted or empty id is replaced by a fresh Guid, so Guid.Empty never becomes the ID
      // here, while a supplied non-empty id is kept.
      this.ID = id != Guid.Empty ? id : Guid.NewGuid();
      this.StartTime = startTime;
      this.EndTime = endTime;
      this.Deleted = deleted;
      this.ParentJobScheduleId = parentJobScheduleId;
    }

    public JobScheduleDaily(ICoreDB coreDb, TimeSpan startTime, TimeSpan endTime, bool deleted, Guid parentJobScheduleId, Guid id = new Guid())
    {
      // Same as the cluster overload, except that the database is reached through the core
      // database's connection string.
      this.ManagementDb = new ManagementDB(coreDb.ConnectionString);
      this.ID = id != Guid.Empty ? id : Guid.NewGuid();
      this.StartTime = startTime;
      this.EndTime = endTime;
      this.Deleted = deleted;
      this.ParentJobScheduleId = parentJobScheduleId;
    }

    public JobScheduleDaily(IJobScheduleDaily jobScheduleDaily)
    {
      this.ID = jobScheduleDaily.ID;
      this.ID = jobScheduleDaily.ID;
      this.StartTime = jobScheduleDaily.StartTime;
      this.EndTime = jobScheduleDaily.EndTime;
      this.Deleted = jobScheduleDaily.Deleted;
      this.ParentJobScheduleId = jobScheduleDaily.ParentJobScheduleId;
    }
    
    public JobScheduleDaily(ICluster cluster, Capture.Core.Data.Api.Jobs.JobScheduleDaily jobScheduleDailyApi)
    {
      this.ManagementDb = new ManagementDB(cluster);
      // The API object's Id is taken as it is, with no replacement of an empty Guid.
      this.ID = jobScheduleDailyApi.Id;
      this.StartTime = jobScheduleDailyApi.StartTime;
      this.EndTime = jobScheduleDailyApi.EndTime;
      this.Deleted = jobScheduleDailyApi.Deleted;
      this.ParentJobScheduleId = jobScheduleDailyApi.ParentJobScheduleId;
    }

    [ManagementProperty]
    public TimeSpan StartTime { get; set; }

    [ManagementProperty]
    public TimeSpan EndTime { get; set; }

    [ManagementProperty]
    public bool Deleted { get; set; }

    [ManagementProperty]
    public Guid ParentJobScheduleId { get; set; }
  }
}

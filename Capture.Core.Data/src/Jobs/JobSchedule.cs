namespace Capture.Core.Data.Jobs
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Capture.Core.Data.Access;
  using Capture.Core.Data.Contracts.Access;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Data.Contracts.Management;

  [ManagementClass("Jobs_JobSchedules", false)]
  public class JobSchedule : ManagementObject<Guid>, IJobSchedule
  {
    public JobSchedule()
    {
      this.JobSchedulesDaily = new List<IJobScheduleDaily>();
      this.JobSchedulesWeekly = new List<IJobScheduleWeekly>();
      this.JobSchedulesMonthly = new List<IJobScheduleMonthly>();
      this.JobSchedulesInterval = new List<IJobScheduleInterval>();
      this.JobSchedulesExclusion = new List<IJobScheduleExclusion>();
    }

    public JobSchedule(ICluster cluster, string name, string displayName, string description, bool systemCreated, Guid id = new Guid())
      : this()
    {
      this.ManagementDb = new ManagementDB(cluster);
      this.ID = id != Guid.Empty ? id : Guid.NewGuid();
      this.Name = name;
      this.DisplayName = displayName;
      this.Description = description;
      this.SystemCreated = systemCreated;
    }

    public JobSchedule(IJobSchedule jobSchedule)
    {
      if (jobSchedule.ManagementDb != null)
      {
        this.ManagementDb = new ManagementDB(jobSchedule.ManagementDb.ConnectionString);
      }
      this.ID = jobSchedule.ID;
      this.Name = jobSchedule.Name;
      this.DisplayName = jobSchedule.DisplayName;
      this.Description = jobSchedule.Description;
      this.Deleted = jobSchedule.Deleted;
      this.SystemCreated = jobSchedule.SystemCreated;
      this.JobSchedulesDaily = jobSchedule.JobSchedulesDaily.ToList();
      this.JobSchedulesWeekly = jobSchedule.JobSchedulesWeekly.ToList();
      this.JobSchedulesMonthly = jobSchedule.JobSchedulesMonthly.ToList();
      this.JobSchedulesInterval = jobSchedule.JobSchedulesInterval.ToList();
      this.JobSchedulesExclusion = jobSchedule.JobSchedulesExclusion.ToList();
    }

    [ManagementProperty]
    public string Name { get; set; }

    [ManagementProperty]
    public string DisplayName { get; set; }

    [ManagementProperty]
    public string Description { get; set; }

    [ManagementProperty]
    public bool Deleted { get; set; }

    [ManagementProperty]
    public bool SystemCreated { get; set; }

    public List<IJobScheduleDaily> JobSchedulesDaily { get; set; }

    public List<IJobScheduleWeekly> JobSchedulesWeekly { get; set; }

    public List<IJobScheduleMonthly> JobSchedulesMonthly { get; set; }

    public List<IJobScheduleInterval> JobSchedulesInterval { get; set; }

    public List<IJobScheduleExclusion> JobSchedulesExclusion { get; set; }

    /// <summary>
    /// The first time after lastRuntime that the schedule allows: every shortest interval, or else once a day at each daily
    /// window's start (at lastRuntime's time of day without one), on the weekly and monthly days when any are given, within a
    /// daily window when any is given, and outside every exclusion. DateTime.MaxValue when none falls within a year.
    /// </summary>
    public DateTime NextScheduleTimeUTC(DateTime lastRuntime, TimeZoneInfo timeZone = null)
    {
      timeZone = timeZone ?? TimeZoneInfo.Local;
      var last = DateTime.SpecifyKind(lastRuntime, DateTimeKind.Utc);
      var horizon = last.AddYears(1);
      var intervals = this.JobSchedulesInterval.Where(i => !i.Deleted && i.Interval > TimeSpan.Zero).Select(i => i.Interval).ToList();

      if (intervals.Any())
      {
        var step = intervals.Min();
        for (var next = last + step; next < horizon; next += step)
        {
          if (this.Allows(next, timeZone))
          {
            return next;
          }
        }
        return DateTime.MaxValue;
      }

      var localLast = TimeZoneInfo.ConvertTimeFromUtc(last, timeZone);
      var starts = this.JobSchedulesDaily.Where(d => !d.Deleted).Select(d => d.StartTime).OrderBy(t => t).ToList();
      if (!starts.Any())
      {
        starts.Add(localLast.TimeOfDay);
      }
      for (var day = localLast.Date; day < localLast.Date.AddYears(1); day = day.AddDays(1))
      {
        foreach (var start in starts)
        {
          var next = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(day + start, DateTimeKind.Unspecified), timeZone);
          if (next > last && this.Allows(next, timeZone))
          {
            return next;
          }
        }
      }
      return DateTime.MaxValue;
    }

    private bool Allows(DateTime utc, TimeZoneInfo timeZone)
    {
      var local = TimeZoneInfo.ConvertTimeFromUtc(utc, timeZone);
      var daily = this.JobSchedulesDaily.Where(d => !d.Deleted).ToList();
      if (daily.Any() && !daily.Any(d => local.TimeOfDay >= d.StartTime && local.TimeOfDay <= d.EndTime))
      {
        return false;
      }
      var weekly = this.JobSchedulesWeekly.Where(w => !w.Deleted).ToList();
      if (weekly.Any() && !weekly.Any(w => IsDay(w.DayOfWeek, local.DayOfWeek)))
      {
        return false;
      }
      var monthly = this.JobSchedulesMonthly.Where(m => !m.Deleted).ToList();
      if (monthly.Any() && !monthly.Any(m => m.Day == local.Day || (m.LastDay && local.Day == DateTime.DaysInMonth(local.Year, local.Month))))
      {
        return false;
      }
      return !this.JobSchedulesExclusion.Any(e => !e.Deleted && utc >= e.ExcludedTimeStart && utc <= e.ExcludedTimeEnd);
    }

    private static bool IsDay(Day day, DayOfWeek dayOfWeek)
    {
      switch (day)
      {
        case Day.Weekend:
          return dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday;
        case Day.Weekday:
          return dayOfWeek != DayOfWeek.Saturday && dayOfWeek != DayOfWeek.Sunday;
        default:
          return (int)day == (int)dayOfWeek;
      }
    }
  }
}

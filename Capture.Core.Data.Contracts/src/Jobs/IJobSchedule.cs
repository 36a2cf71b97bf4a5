/*
 * Defines a Guid-keyed job schedule built from five child lists: daily start and end times, weekly
 * days, monthly days, intervals and exclusion ranges. Each child row carries its own ID, a Deleted
 * flag and a ParentJobScheduleId that refers back to a schedule's ID. NextScheduleTimeUTC takes a
 * last run time and an optional time zone and returns a DateTime.
 */
using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Jobs
{
    public interface IJobSchedule : IManagementObject<Guid>
    {
        /// <summary>
        /// ID is declared again here without the DataMember and SQLIdentity attributes the base
        /// member carries, and no property in this interface has ManagementProperty.
        /// </summary>
        Guid ID { get; set; }
        string Name { get; set; }
        string DisplayName { get; set; }
        string Description { get; set; }
        bool Deleted { get; set; }
        bool SystemCreated { get; set; }
        List<IJobScheduleDaily> JobSchedulesDaily { get; set; }
        List<IJobScheduleWeekly> JobSchedulesWeekly { get; set; }
        List<IJobScheduleMonthly> JobSchedulesMonthly { get; set; }
        List<IJobScheduleInterval> JobSchedulesInterval { get; set; }
        List<IJobScheduleExclusion> JobSchedulesExclusion { get; set; }
        /// <summary>
        /// The time zone defaults to null when callers leave it out.
        /// </summary>
        DateTime NextScheduleTimeUTC(DateTime lastRuntime, TimeZoneInfo timeZone = null);
    }

    public interface IJobScheduleDaily
    {
        Guid ID { get; set; }
        TimeSpan StartTime { get; set; }
        TimeSpan EndTime { get; set; }
        bool Deleted { get; set; }
        Guid ParentJobScheduleId { get; set; }

    }

    public interface IJobScheduleExclusion
    {
        Guid ID { get; set; }
        /// <summary>
        /// Exclusions are absolute DateTime ranges, whereas daily entries are TimeSpan start and
        /// end times.
        /// </summary>
        DateTime ExcludedTimeStart { get; set; }
        DateTime ExcludedTimeEnd { get; set; }
        bool Deleted { get; set; }
        Guid ParentJobScheduleId { get; set; }

    }

    public interface IJobScheduleInterval
    {
        Guid ID { get; set; }
        bool Deleted { get; set; }
        TimeSpan Interval { get; set; }
        Guid ParentJobScheduleId { get; set; }

    }

    public interface IJobScheduleMonthly
    {
        Guid ID { get; set; }
        /// <summary>
        /// Day here is an int, not the Day enum used by IJobScheduleWeekly; LastDay is a separate
        /// bool beside it.
        /// </summary>
        int Day { get; set; }
        bool LastDay { get; set; }
        bool Deleted { get; set; }
        Guid ParentJobScheduleId { get; set; }

    }

    public interface IJobScheduleWeekly
    {
        Guid ID { get; set; }
        Day DayOfWeek { get; set; }
        bool Deleted { get; set; }
        Guid ParentJobScheduleId { get; set; }
    }
}

/*
 * Models a job schedule and its four kinds of timing entries (daily windows, weekly days, monthly
 * days and fixed intervals) as serializable objects built from the job contract interfaces. A
 * JobSchedule owns one list per kind. Its constructor and Replace fill those lists by casting each
 * interface element to its record type, then letting that type's implicit conversion call the
 * child's interface constructor. Each child also has its own Replace for in-place updates and an
 * implicit conversion from its record type. Every child carries ParentJobScheduleId, copied as
 * given from its source.
 */
using Capture.Core.Data.Contracts.Jobs;
using System;
using System.Collections.Generic;
using JobScheduleDto = Capture.Core.Data.Jobs.JobSchedule;
using JobScheduleMonthlyDto = Capture.Core.Data.Jobs.JobScheduleMonthly;
using JobScheduleIntervalDto = Capture.Core.Data.Jobs.JobScheduleInterval;
using JobScheduleWeeklyDto = Capture.Core.Data.Jobs.JobScheduleWeekly;
using JobScheduleDailyDto = Capture.Core.Data.Jobs.JobScheduleDaily;

namespace Capture.Core.Data.Api.Jobs
{
    [Serializable]
    public class JobSchedule
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool Deleted { get; set; }
        public bool SystemCreated { get; set; }

        /// <summary>
        /// These four lists are non-null after the interface constructor or Replace, but a
        /// default-constructed JobSchedule leaves all four null.
        /// </summary>
        public List<JobScheduleDaily> JobSchedulesDaily { get; set; }

        public List<JobScheduleWeekly> JobSchedulesWeekly { get; set; }

        public List<JobScheduleMonthly> JobSchedulesMonthly { get; set; }

        public List<JobScheduleInterval> JobSchedulesInterval { get; set; }

        public JobSchedule() { }

        /// <summary>
        /// Builds fresh lists and fills them in source order. Each source list must be non-null,
        /// because foreach on null throws NullReferenceException. Each element must actually be the
        /// matching record type, or the explicit cast throws InvalidCastException. A null element
        /// passes the cast but then throws in the child constructor.
        /// </summary>
        internal JobSchedule(IJobSchedule jobSchedule)
        {
            Id = jobSchedule.ID;
            Name = jobSchedule.Name;
            DisplayName = jobSchedule.DisplayName;
            Description = jobSchedule.Description;
            Deleted = jobSchedule.Deleted;
            SystemCreated = jobSchedule.SystemCreated;

            // The lists are created before the loops so Add has a target. For example, a source
            // with two daily entries and one interval entry yields lists of sizes 2, 0, 0 and 1.
            JobSchedulesDaily = new List<JobScheduleDaily>();
            JobSchedulesWeekly = new List<JobScheduleWeekly>();
            JobSchedulesMonthly = new List<JobScheduleMonthly>();
            JobSchedulesInterval = new List<JobScheduleInterval>();
            foreach (IJobScheduleDaily isd in jobSchedule.JobSchedulesDaily)
            {
                // The cast selects the record type, whose implicit conversion creates a new
                // JobScheduleDaily; the same pattern repeats for the other three kinds.
                JobSchedulesDaily.Add((JobScheduleDailyDto)isd);
            }

            foreach (IJobScheduleWeekly isw in jobSchedule.JobSchedulesWeekly)
            {
                JobSchedulesWeekly.Add((JobScheduleWeeklyDto)isw);
            }

            foreach (IJobScheduleMonthly ism in jobSchedule.JobSchedulesMonthly)
            {
                JobSchedulesMonthly.Add((JobScheduleMonthlyDto)ism);
            }

            foreach (IJobScheduleInterval isi in jobSchedule.JobSchedulesInterval)
            {
                JobSchedulesInterval.Add((JobScheduleIntervalDto)isi);
            }
        }
        /// <summary>
        /// Overwrites the scalar fields of oldJobSchedule in place and gives it four new lists
        /// rather than clearing the old ones, so a caller still holding a previous list keeps the
        /// old entries. The constructor's rules on non-null source lists and record-type elements
        /// apply here too.
        /// </summary>
        public static void Replace(IJobSchedule jobSchedule, JobSchedule oldJobSchedule)
        {
            oldJobSchedule.Id = jobSchedule.ID;
            oldJobSchedule.Name = jobSchedule.Name;
            oldJobSchedule.DisplayName = jobSchedule.DisplayName;
            oldJobSchedule.Description = jobSchedule.Description;
            oldJobSchedule.Deleted = jobSchedule.Deleted;
            oldJobSchedule.SystemCreated = jobSchedule.SystemCreated;

            oldJobSchedule.JobSchedulesDaily = new List<JobScheduleDaily>();
            oldJobSchedule.JobSchedulesWeekly = new List<JobScheduleWeekly>();
            oldJobSchedule.JobSchedulesMonthly = new List<JobScheduleMonthly>();
            oldJobSchedule.JobSchedulesInterval = new List<JobScheduleInterval>();
            foreach (IJobScheduleDaily isd in jobSchedule.JobSchedulesDaily)
            {
                oldJobSchedule.JobSchedulesDaily.Add((JobScheduleDailyDto)isd);
            }

            foreach (IJobScheduleWeekly isw in jobSchedule.JobSchedulesWeekly)
            {
                oldJobSchedule.JobSchedulesWeekly.Add((JobScheduleWeeklyDto)isw);
            }

            foreach (IJobScheduleMonthly ism in jobSchedule.JobSchedulesMonthly)
            {
                oldJobSchedule.JobSchedulesMonthly.Add((JobScheduleMonthlyDto)ism);
            }

            foreach (IJobScheduleInterval isi in jobSchedule.JobSchedulesInterval)
            {
                oldJobSchedule.JobSchedulesInterval.Add((JobScheduleIntervalDto)isi);
            }
        }

        /// <summary>
        /// Routes through the interface constructor, so the record type must implement
        /// IJobSchedule.
        /// </summary>
        public static implicit operator JobSchedule(JobScheduleDto jobSchedule)
        {
            return new JobSchedule(jobSchedule);
        }
    }

    /// <summary>
    /// One monthly entry: Day and LastDay are copied exactly as given, with no range check here.
    /// </summary>
    [Serializable]
    public class JobScheduleMonthly
    {
        public Guid Id { get; set; }
        public int Day { get; set; }
        public bool LastDay { get; set; }
        public bool Deleted { get; set; }
        public Guid ParentJobScheduleId { get; set; }

        public JobScheduleMonthly() { }

        internal JobScheduleMonthly(IJobScheduleMonthly jobScheduleMonthly)
        {
            Id = jobScheduleMonthly.ID;
            Day = jobScheduleMonthly.Day;
            LastDay = jobScheduleMonthly.LastDay;
            Deleted = jobScheduleMonthly.Deleted;
            ParentJobScheduleId = jobScheduleMonthly.ParentJobScheduleId;
        }
        /// <summary>
        /// Public, unlike the constructor, so code outside the assembly can refresh an existing
        /// entry in place from any IJobScheduleMonthly.
        /// </summary>
        public static void Replace(IJobScheduleMonthly jobScheduleMonthly, JobScheduleMonthly oldjobScheduleMonthly)
        {
            oldjobScheduleMonthly.Id = jobScheduleMonthly.ID;
            oldjobScheduleMonthly.Day = jobScheduleMonthly.Day;
            oldjobScheduleMonthly.LastDay = jobScheduleMonthly.LastDay;
            oldjobScheduleMonthly.Deleted = jobScheduleMonthly.Deleted;
            oldjobScheduleMonthly.ParentJobScheduleId = jobScheduleMonthly.ParentJobScheduleId;
        }
        public static implicit operator JobScheduleMonthly(JobScheduleMonthlyDto oldJobScheduleMonthly)
        {
            return new JobScheduleMonthly(oldJobScheduleMonthly);
        }
    }

    /// <summary>
    /// One interval entry; Interval is a TimeSpan copied unchanged from the source.
    /// </summary>
    [Serializable]
    public class JobScheduleInterval
    {
        public Guid Id { get; set; }
        public TimeSpan Interval { get; set; }
        public bool Deleted { get; set; }
        public Guid ParentJobScheduleId { get; set; }

        public JobScheduleInterval() { }

        internal JobScheduleInterval(IJobScheduleInterval jobScheduleInterval)
        {
            Id = jobScheduleInterval.ID;
            Interval = jobScheduleInterval.Interval;
            Deleted = jobScheduleInterval.Deleted;
            ParentJobScheduleId = jobScheduleInterval.ParentJobScheduleId;
        }
        /// <summary>
        /// Updates oldJobScheduleInterval field by field from an IJobScheduleInterval, keeping the
        /// same object.
        /// </summary>
        public static void Replace(IJobScheduleInterval jobScheduleWeekly, JobScheduleInterval oldJobScheduleInterval)
        {
            oldJobScheduleInterval.Id = jobScheduleWeekly.ID;
            oldJobScheduleInterval.Interval = jobScheduleWeekly.Interval;
            oldJobScheduleInterval.Deleted = jobScheduleWeekly.Deleted;
            oldJobScheduleInterval.ParentJobScheduleId = jobScheduleWeekly.ParentJobScheduleId;
        }

        public static implicit operator JobScheduleInterval(JobScheduleIntervalDto jobScheduleInterval)
        {
            return new JobScheduleInterval(jobScheduleInterval);
        }
    }
    /// <summary>
    /// One weekly entry; DayOfWeek holds the contracts' Day type and is copied unchanged.
    /// </summary>
    [Serializable]
    public class JobScheduleWeekly
    {
        public Guid Id { get; set; }
        public Day DayOfWeek { get; set; }
        public bool Deleted { get; set; }
        public Guid ParentJobScheduleId { get; set; }

        public JobScheduleWeekly() { }

        internal JobScheduleWeekly(IJobScheduleWeekly jobScheduleWeekly)
        {
            Id = jobScheduleWeekly.ID;
            DayOfWeek = jobScheduleWeekly.DayOfWeek;
            Deleted = jobScheduleWeekly.Deleted;
            ParentJobScheduleId = jobScheduleWeekly.ParentJobScheduleId;
        }

        /// <summary>
        /// Overwrites all four fields of oldjobScheduleWeekly in place.
        /// </summary>
        public static void Replace(IJobScheduleWeekly jobScheduleWeekly, JobScheduleWeekly oldjobScheduleWeekly)
        {
            oldjobScheduleWeekly.Id = jobScheduleWeekly.ID;
            oldjobScheduleWeekly.DayOfWeek = jobScheduleWeekly.DayOfWeek;
            oldjobScheduleWeekly.Deleted = jobScheduleWeekly.Deleted;
            oldjobScheduleWeekly.ParentJobScheduleId = jobScheduleWeekly.ParentJobScheduleId;
        }

        public static implicit operator JobScheduleWeekly(JobScheduleWeeklyDto oldJobScheduleWeekly)
        {
            return new JobScheduleWeekly(oldJobScheduleWeekly);
        }
    }

    /// <summary>
    /// One daily window, given by StartTime and EndTime as TimeSpans and copied with no check on
    /// their order.
    /// </summary>
    [Serializable]
    public class JobScheduleDaily
    {
        public Guid Id { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public bool Deleted { get; set; }
        public Guid ParentJobScheduleId { get; set; }

        public JobScheduleDaily() { }

        internal JobScheduleDaily(IJobScheduleDaily jobScheduleDaily)
        {
            Id = jobScheduleDaily.ID;
            StartTime = jobScheduleDaily.StartTime;
            EndTime = jobScheduleDaily.EndTime;
            Deleted = jobScheduleDaily.Deleted;
            ParentJobScheduleId = jobScheduleDaily.ParentJobScheduleId;
        }
        /// <summary>
        /// Overwrites all five fields in place, so existing references to oldjobScheduleDaily see
        /// the new window.
        /// </summary>
        public static void Replace(IJobScheduleDaily jobScheduleDaily, JobScheduleDaily oldjobScheduleDaily)
        {
            oldjobScheduleDaily.Id = jobScheduleDaily.ID;
            oldjobScheduleDaily.StartTime = jobScheduleDaily.StartTime;
            oldjobScheduleDaily.EndTime = jobScheduleDaily.EndTime;
            oldjobScheduleDaily.Deleted = jobScheduleDaily.Deleted;
            oldjobScheduleDaily.ParentJobScheduleId = jobScheduleDaily.ParentJobScheduleId;
        }

        /// <summary>
        /// The JobSchedule constructor and Replace rely on this conversion when they cast each
        /// daily element to the record type.
        /// </summary>
        public static implicit operator JobScheduleDaily(JobScheduleDailyDto oldjobScheduleDaily)
        {
            return new JobScheduleDaily(oldjobScheduleDaily);
        }
    }
}

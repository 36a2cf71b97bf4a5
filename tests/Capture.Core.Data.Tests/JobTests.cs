using System;
using System.Collections.Generic;
using System.Linq;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Jobs;
using Xunit;

namespace Capture.Core.Data.Tests
{
    /// <summary>
    /// Job scripts, job schedules and scheduled jobs, called as the core service calls them.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void AJobScheduleRunsWhenItsDailyWeeklyMonthlyAndIntervalPartsAllow()
        {
            using (var db = new CoreDatabase())
            {
                var cluster = db.NewCluster();
                var schedule = JobScheduleLogic.Add(cluster, "Early", null, null, "Mondays the first, early", null).Payload;
                JobScheduleDailyLogic.Add(cluster, null, schedule.Id, null, new TimeSpan(4, 0, 0), 2, 30, null, null, null, null, null);
                var weekly = JobScheduleWeeklyLogic.Add(cluster, schedule, null, Day.Tuesday, null).Payload;
                JobScheduleWeeklyLogic.Set(cluster, null, weekly.Id, Day.Monday);
                JobScheduleMonthlyLogic.Add(cluster, null, schedule.Id, 1, false, null);
                var interval = JobScheduleIntervalLogic.Add(cluster, schedule, null, TimeSpan.FromMinutes(45), null).Payload;

                var last = new DateTime(2024, 1, 1, 3, 0, 0, DateTimeKind.Utc); // a Monday, the first
                Assert.Equal(last.AddMinutes(45), Next(cluster, schedule.Id, last));
                Assert.False(JobScheduleIntervalLogic.Remove(cluster, null, interval.Id, false).HasError());
                var april = new DateTime(2024, 4, 1, 2, 30, 0); // the next Monday the first, at the daily start
                Assert.Equal(april, Next(cluster, schedule.Id, last));
                Assert.Equal(april, Next(db.NewCluster(), schedule.Id, last));

                Assert.True(JobScheduleDailyLogic.Add(cluster, null, Guid.NewGuid(), null, null, 2, null, null, null, null, null, null).HasError());
                Assert.False(JobScheduleLogic.Remove(cluster, null, schedule.Id, true).HasError());
                Assert.Empty(JobScheduleLogic.Get(db.NewCluster(), schedule.Id, null, null, true, true).Payload);
                Assert.True(JobScheduleLogic.Remove(cluster, null, schedule.Id, true).HasError());
            }
        }

        private static DateTime Next(Cluster cluster, Guid jobScheduleId, DateTime last)
        {
            return cluster.JobSchedules.Single(s => s.ID == jobScheduleId).NextScheduleTimeUTC(last, TimeZoneInfo.Utc);
        }
    }
}

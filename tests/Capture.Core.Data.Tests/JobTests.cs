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
        public void AJobScriptIsChangedInPlaceMarkedDeletedAndRemoved()
        {
            using (var db = new CoreDatabase())
            {
                var cluster = db.NewCluster();
                var script = JobScriptLogic.Add(cluster, "Purge", "Remove-Old", null, JobType.Maintenance, JobScope.Cluster, "", null, false).Payload;
                Assert.False(JobScriptLogic.Set(cluster, null, script.Id, null, "Purge old", "Remove-Old -Days 30", null, null, null, null).HasError());

                var stored = JobScriptLogic.Get(db.NewCluster(), null, "purge", null, JobType.Maintenance).Payload.Single();
                Assert.Equal(script.Id, stored.Id);
                Assert.Equal("Remove-Old -Days 30", stored.Script);
                Assert.Equal("Purge old", stored.DisplayName);

                Assert.False(JobScriptLogic.Remove(cluster, id: script.Id, permanent: false).HasError());
                Assert.Empty(JobScriptLogic.Get(db.NewCluster(), script.Id, null, null, null).Payload);
                Assert.False(JobScriptLogic.Remove(cluster, stored, permanent: true).HasError());
                Assert.Empty(JobScriptLogic.Get(db.NewCluster(), script.Id, null, true, null).Payload);

                Assert.True(JobScriptLogic.Remove(cluster, id: script.Id, permanent: true).HasError());
                Assert.True(JobScriptLogic.Set(cluster, parameterList: new List<ParameterBase>()).HasError());
            }
        }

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

        [Fact]
        public void AScheduledJobOnAScriptAndAScheduleIsFoundBySearch()
        {
            using (var db = new CoreDatabase())
            {
                var cluster = db.NewCluster();
                var script = JobScriptLogic.Add(cluster, "Import", "Import-Folder", null, JobType.Import, JobScope.Worker, null, null, false).Payload;
                var schedule = JobScheduleLogic.Add(cluster, "Hourly", null, null, null, null).Payload;
                JobScheduleIntervalLogic.Add(cluster, null, schedule.Id, TimeSpan.FromHours(1), null);

                var before = DateTime.UtcNow;
                var job = ScheduledJobLogic.Add(cluster, jobScript: script, name: "Import inbox", jobSchedule: schedule).Payload;

                var found = ScheduledJobLogic.Search(cluster, name: "Import inbox").Payload.Single();
                Assert.Equal(job.Id, found.Id);
                Assert.Equal("Import-Folder", found.ScriptBlock);
                Assert.InRange(found.NextRuntime, before.AddHours(1).AddSeconds(-1), DateTime.UtcNow.AddHours(1).AddSeconds(1));
            }
        }

        private static DateTime Next(Cluster cluster, Guid jobScheduleId, DateTime last)
        {
            return cluster.JobSchedules.Single(s => s.ID == jobScheduleId).NextScheduleTimeUTC(last, TimeZoneInfo.Utc);
        }
    }
}

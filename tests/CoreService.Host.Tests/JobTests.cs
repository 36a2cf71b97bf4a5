using System;
using System.Collections.Generic;
using System.Linq;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class JobTests
    {
        private readonly StartedBackEnd _backEnd;

        public JobTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        private ICoreService Service => _backEnd.Service;

        [Fact]
        public void AJobScriptIsChangedInPlaceMarkedDeletedAndRemoved()
        {
            var name = "Purge " + Guid.NewGuid();
            var script = Service.AddJobScriptSerializedParameter(name, "Remove-Old", null, JobType.Maintenance, JobScope.Cluster, "", false).Data;
            var listed = Service.AddJobScriptParameter(name + " child", "Get-Old", "Child", JobType.Import, JobScope.Worker, new List<ParameterBase>(), true).Data;
            Assert.True(Service.SetJobScriptById(script.Id, null, "Purge old", "Remove-Old -Days 30", null, null).Data);
            listed.Script = "Get-Old -Days 30";
            Assert.True(Service.SetJobScriptByObject(listed).Data);

            var stored = Service.GetJobScript(null, name, null, JobType.Maintenance).Data.Single();
            Assert.Equal(script.Id, stored.Id);
            Assert.Equal("Remove-Old -Days 30", stored.Script);
            Assert.Equal("Purge old", stored.DisplayName);
            var child = Service.GetJobScript(listed.Id, null, null, null).Data.Single();
            Assert.Equal("Get-Old -Days 30", child.Script);
            Assert.True(child.IsChildScript);
            Assert.Equal("Child", child.DisplayName);

            Assert.True(Service.RemoveJobScriptById(script.Id, false).Data);
            Assert.Empty(Service.GetJobScript(script.Id, null, null, null).Data);
            Assert.True(Service.RemoveJobScriptByObject(stored, true).Data);
            Assert.Empty(Service.GetJobScript(script.Id, null, true, null).Data);

            Assert.False(Service.RemoveJobScriptById(script.Id, true).Data);
            Assert.False(Service.SetJobScriptSerializedParameter().Data);
            Assert.False(Service.SetJobScriptParameter(new List<ParameterBase>()).Data);
        }

        [Fact]
        public void AJobScheduleKeepsItsDailyWeeklyMonthlyAndIntervalPartsAsChanged()
        {
            var name = "Early " + Guid.NewGuid();
            var schedule = Service.AddJobSchedule(name, null, null, "Mondays, early", null).Data;
            var daily = Service.AddJobScheduleDailyById(schedule.Id, null, new TimeSpan(4, 0, 0), 2, 30, null, null, null, null, null).Data;
            var weekly = Service.AddJobScheduleWeeklyByObject(schedule, Day.Tuesday, null).Data;
            var monthly = Service.AddJobScheduleMonthlyById(schedule.Id, 1, false, null).Data;
            var interval = Service.AddJobScheduleIntervalByObject(schedule, TimeSpan.FromMinutes(45), null).Data;

            daily.EndTime = new TimeSpan(5, 0, 0);
            Assert.Equal(daily.EndTime, Service.SetJobScheduleDailyByObject(daily).Data.EndTime);
            Assert.Equal(Day.Monday, Service.SetJobScheduleWeeklyById(weekly.Id, Day.Monday).Data.DayOfWeek);
            monthly.LastDay = true;
            Assert.True(Service.SetJobScheduleMonthlyByObject(monthly).Data.LastDay);
            Assert.Equal(TimeSpan.FromHours(1), Service.SetJobScheduleIntervalById(interval.Id, TimeSpan.FromHours(1)).Data.Interval);
            schedule.Description = "Mondays and month ends, early";
            Assert.Equal(schedule.Description, Service.SetJobScheduleByObject(schedule).Data.Description);
            Assert.Equal("Early runs", Service.SetJobScheduleById(schedule.Id, null, "Early runs").Data.DisplayName);

            var stored = Service.GetJobSchedule(null, name, null, null, null).Data.Single();
            Assert.Equal("Early runs", stored.DisplayName);
            Assert.Equal(new TimeSpan(2, 30, 0), Service.GetJobScheduleDailyById(schedule.Id, daily.Id, null).Data.Single().StartTime);
            Assert.Equal(Day.Monday, Service.GetJobScheduleWeeklyByObject(stored).Data.Single().DayOfWeek);
            Assert.True(Service.GetJobScheduleMonthlyById(schedule.Id).Data.Single().LastDay);
            Assert.Equal(TimeSpan.FromHours(1), Service.GetJobScheduleIntervalByObject(stored).Data.Single().Interval);

            Assert.True(Service.RemoveJobScheduleDailyById(daily.Id, false).Data);
            Assert.True(Service.RemoveJobScheduleWeeklyByObject(weekly, true).Data);
            Assert.True(Service.RemoveJobScheduleMonthlyByObject(monthly, false).Data);
            Assert.True(Service.RemoveJobScheduleIntervalById(interval.Id, true).Data);
            Assert.Single(Service.GetJobScheduleDailyByObject(stored, null, true).Data);
            Assert.Empty(Service.GetJobScheduleDailyById(schedule.Id, null, null).Data);
            Assert.Empty(Service.GetJobScheduleWeeklyById(schedule.Id).Data);
            Assert.Empty(Service.GetJobScheduleMonthlyByObject(stored).Data);
            Assert.Empty(Service.GetJobScheduleIntervalById(schedule.Id).Data);

            Assert.True(Service.RemoveJobScheduleByObject(stored, false).Data);
            Assert.Empty(Service.GetJobSchedule(schedule.Id, null, null, null, null).Data);
            Assert.True(Service.RemoveJobScheduleById(schedule.Id, true).Data);
            Assert.Empty(Service.GetJobSchedule(schedule.Id, null, null, true, true).Data);
            Assert.False(Service.RemoveJobScheduleById(schedule.Id, true).Data);
        }

        [Fact]
        public void AScheduledJobOnAScriptAndAScheduleIsFoundBySearchChangedAndRemoved()
        {
            var name = "Import " + Guid.NewGuid();
            var script = Service.AddJobScriptSerializedParameter(name, "Import-Folder", null, JobType.Import, JobScope.Worker, null, false).Data;
            var schedule = Service.AddJobSchedule(name, null, null, null, null).Data;
            Service.AddJobScheduleIntervalById(schedule.Id, TimeSpan.FromHours(1), null);

            var before = DateTime.UtcNow;
            var job = Service.AddScheduledJobByObject(script, name, schedule, null, null, null, new ParameterList { { "Folder", "in" } }, null, null, null, null, null).Data;
            var byId = Service.AddScheduledJobById(script.Id, schedule.Id, name + " now", null, null, true, null, "$Folder='now'", null, null, null, null).Data;

            var found = Service.SearchScheduledJobs(name, null, null, null, null, null, null, null, null, null, null, null, null, null).Data.Single();
            Assert.Equal(job.Id, found.Id);
            Assert.Equal("Import-Folder", found.ScriptBlock);
            Assert.Equal("in", found.ParameterList["Folder"]);
            Assert.InRange(found.NextRuntime, before.AddHours(1).AddSeconds(-1), DateTime.UtcNow.AddHours(1).AddSeconds(1));
            Assert.Equal(byId.Id, Service.SearchScheduledJobs(name + "%", null, null, null, null, null, null, null, DateTime.UtcNow, null, null, null, null, null).Data.Single().Id);
            Assert.Equal(2, Service.SearchScheduledJobsCount(name + "%", null, null, null, null, null, null, null, null, null, null, null, 1, 1).Data);

            Assert.Equal("Inbox", Service.SetScheduledJobById(job.Id, "Inbox", null, null, null, "$Folder='out'", null, null, false, null, null, null).Data.DisplayName);
            var changed = Service.GetScheduledJobById(script.Id, null, job.Id, null, null, null).Data.Single();
            Assert.Equal("out", changed.ParameterList["Folder"]);
            Assert.False(changed.Enabled);
            changed.Limiter = "one";
            Assert.Equal("one", Service.SetScheduledJobByObject(changed).Data.Limiter);
            Assert.Equal(2, Service.GetScheduledJobByObject(script, schedule, null, null, null, JobType.Import).Data.Length);

            Assert.True(Service.RemoveScheduledJobByObject(changed).Data);
            Assert.True(Service.RemoveScheduledJobById(byId.Id).Data);
            Assert.Empty(Service.GetScheduledJobById(null, schedule.Id, null, null, null, null).Data);
            Assert.False(Service.RemoveScheduledJobById(job.Id).Data);
            Assert.Null(Service.AddScheduledJobById(Guid.NewGuid(), schedule.Id, name, null, null, null, null, null, null, null, null, null).Data);
        }
    }
}

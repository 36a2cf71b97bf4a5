/*
 * Manages three kinds of job schedule entries (interval, monthly and weekly), each through its own
 * logic class and the shared Cluster member. Every kind offers ByObject and ById variants that
 * call the same logic method. One variant passes the parent JobSchedule or the entry object, the
 * other passes its Guid, and the unused slot is null. Add, Get and Set return only the logic
 * result's Payload, while remove calls pass a permanent flag straight through and reduce the
 * result to a flag.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Api.Jobs;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Jobs;
using Capture.Core.Data.Configuration;
using CoreServiceTypes.Common;
using JobSchedule = Capture.Core.Data.Api.Jobs.JobSchedule;
using JobScheduleInterval = Capture.Core.Data.Api.Jobs.JobScheduleInterval;
using JobScheduleMonthly = Capture.Core.Data.Api.Jobs.JobScheduleMonthly;
using JobScheduleWeekly = Capture.Core.Data.Api.Jobs.JobScheduleWeekly;

namespace CoreService
{
    public partial class CoreService
    {
        /// <summary>
        /// The new interval entry belongs to the given JobSchedule; the jobScheduleId slot stays
        /// null because the object is supplied, and specifiedId is forwarded as is.
        /// </summary>
        public DataOperationResult<JobScheduleInterval> AddJobScheduleIntervalByObject(JobSchedule jobSchedule, TimeSpan interval, Guid? specifiedId)
        {
            return new DataOperationResult<JobScheduleInterval>(JobScheduleIntervalLogic.Add(Cluster, jobSchedule, null, interval, specifiedId).Payload);
        }

        public DataOperationResult<JobScheduleInterval> AddJobScheduleIntervalById(Guid? jobScheduleId, TimeSpan interval, Guid? specifiedId)
        {
            return new DataOperationResult<JobScheduleInterval>(JobScheduleIntervalLogic.Add(Cluster, null, jobScheduleId, interval, specifiedId).Payload);
        }

        /// <summary>
        /// The last two arguments are always null here, so only the parent schedule is supplied,
        /// and the result is an array of the entries returned for it.
        /// </summary>
        public DataOperationResult<JobScheduleInterval[]> GetJobScheduleIntervalByObject(JobSchedule jobSchedule){
            return new DataOperationResult<JobScheduleInterval[]>(JobScheduleIntervalLogic.Get(Cluster, jobSchedule, null, null, null).Payload);
        }

        public DataOperationResult<JobScheduleInterval[]> GetJobScheduleIntervalById(Guid? jobScheduleId){
            return new DataOperationResult<JobScheduleInterval[]>(JobScheduleIntervalLogic.Get(Cluster, null,jobScheduleId, null, null).Payload);
        }

        public DataOperationResult<JobScheduleInterval> SetJobScheduleIntervalByObject(JobScheduleInterval jobScheduleInterval)
        {
            // Both id and interval are null, so the values to store are taken from the passed
            // entry object.
            return new DataOperationResult<JobScheduleInterval>(JobScheduleIntervalLogic.Set(Cluster, jobScheduleInterval, null, null).Payload);
        }

        public DataOperationResult<JobScheduleInterval> SetJobScheduleIntervalById(Guid? id, TimeSpan? interval)
        {
            // The entry is named by id with the object slot null, and a null interval is passed on
            // unchanged.
            return new DataOperationResult<JobScheduleInterval>(JobScheduleIntervalLogic.Set(Cluster, null, id, interval).Payload);
        }

        public DataOperationResult<bool> RemoveJobScheduleIntervalByObject(JobScheduleInterval jobScheduleInterval, bool permanent)
        {
            // For example, if the logic call reports an error, HasError is true and the caller
            // receives false.
            return new DataOperationResult<bool>(!JobScheduleIntervalLogic.Remove(Cluster, jobScheduleInterval, null, permanent).HasError());
        }

        public DataOperationResult<bool> RemoveJobScheduleIntervalById(Guid? id, bool permanent)
        {
            return new DataOperationResult<bool>(!JobScheduleIntervalLogic.Remove(Cluster, null, id, permanent).HasError());
        }

        /// <summary>
        /// day and lastDay are forwarded side by side with no check here, so a day outside a
        /// month's range reaches JobScheduleMonthlyLogic as given.
        /// </summary>
        public DataOperationResult<JobScheduleMonthly> AddJobScheduleMonthlyByObject(JobSchedule jobSchedule, int day, bool lastDay, Guid? specifiedId)
        {
            return new DataOperationResult<JobScheduleMonthly>(JobScheduleMonthlyLogic.Add(Cluster, jobSchedule, null, day, lastDay, specifiedId).Payload);
        }

        public DataOperationResult<JobScheduleMonthly> AddJobScheduleMonthlyById(Guid? jobScheduleId, int day, bool lastDay, Guid? specifiedId)
        {
            return new DataOperationResult<JobScheduleMonthly>(JobScheduleMonthlyLogic.Add(Cluster, null, jobScheduleId, day, lastDay, specifiedId).Payload);
        }

        public DataOperationResult<JobScheduleMonthly[]> GetJobScheduleMonthlyByObject(JobSchedule jobSchedule)
        {
            return new DataOperationResult<JobScheduleMonthly[]>(JobScheduleMonthlyLogic.Get(Cluster, jobSchedule, null, null, null).Payload);
        }

        public DataOperationResult<JobScheduleMonthly[]> GetJobScheduleMonthlyById(Guid? jobScheduleId)
        {
            return new DataOperationResult<JobScheduleMonthly[]>(JobScheduleMonthlyLogic.Get(Cluster, null, jobScheduleId, null, null).Payload);
        }

        public DataOperationResult<JobScheduleMonthly> SetJobScheduleMonthlyByObject(JobScheduleMonthly jobScheduleMonthly)
        {
            return new DataOperationResult<JobScheduleMonthly>(JobScheduleMonthlyLogic.Set(Cluster, jobScheduleMonthly, null, null, null).Payload);
        }

        /// <summary>
        /// Both day and lastDay are nullable, so a caller can send either one alone; nulls are
        /// passed on as they are.
        /// </summary>
        public DataOperationResult<JobScheduleMonthly> SetJobScheduleMonthlyById(Guid? id, int? day, bool? lastDay)
        {
            return new DataOperationResult<JobScheduleMonthly>(JobScheduleMonthlyLogic.Set(Cluster, null, id, day, lastDay).Payload);
        }

        public DataOperationResult<bool> RemoveJobScheduleMonthlyByObject(JobScheduleMonthly jobScheduleMonthly, bool permanent)
        {
            return new DataOperationResult<bool>(!JobScheduleMonthlyLogic.Remove(Cluster, jobScheduleMonthly, null, permanent).HasError());
        }

        public DataOperationResult<bool> RemoveJobScheduleMonthlyById(Guid? id, bool permanent)
        {
            return new DataOperationResult<bool>(!JobScheduleMonthlyLogic.Remove(Cluster, null, id, permanent).HasError());
        }

        /// <summary>
        /// Each call carries a single Day value, so one weekly entry holds one weekday, and several
        /// weekdays take several calls.
        /// </summary>
        public DataOperationResult<JobScheduleWeekly> AddJobScheduleWeeklyByObject(JobSchedule jobSchedule, Day dayOfWeek, Guid? specifiedId)
        {
            return new DataOperationResult<JobScheduleWeekly>(JobScheduleWeeklyLogic.Add(Cluster, jobSchedule, null, dayOfWeek, specifiedId).Payload);
        }

        public DataOperationResult<JobScheduleWeekly> AddJobScheduleWeeklyById(Guid? jobScheduleId, Day dayOfWeek, Guid? specifiedId)
        {
            return new DataOperationResult<JobScheduleWeekly>(JobScheduleWeeklyLogic.Add(Cluster, null, jobScheduleId, dayOfWeek, specifiedId).Payload);
        }

        public DataOperationResult<JobScheduleWeekly[]> GetJobScheduleWeeklyByObject(JobSchedule jobSchedule)
        {
            return new DataOperationResult<JobScheduleWeekly[]>(JobScheduleWeeklyLogic.Get(Cluster, jobSchedule, null, null, null).Payload);
        }

        /// <summary>
        /// A null jobScheduleId leaves both the object slot and the id slot empty, and what happens
        /// then is decided inside JobScheduleWeeklyLogic.Get.
        /// </summary>
        public DataOperationResult<JobScheduleWeekly[]> GetJobScheduleWeeklyById(Guid? jobScheduleId)
        {
            return new DataOperationResult<JobScheduleWeekly[]>(JobScheduleWeeklyLogic.Get(Cluster, null, jobScheduleId, null, null).Payload);
        }
    }
}

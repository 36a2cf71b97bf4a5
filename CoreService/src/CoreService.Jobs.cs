using CoreServiceTypes;
using CoreServiceTypes.Common;
using System;

namespace CoreService
{
    using ApiGenerator.Contracts.Objects;
    using Capture.Core.Data.Api.Jobs;
    using Capture.Core.Data.Configuration;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.Jobs;
    using Capture.Core.Data.Jobs;
    using System.ServiceModel;
    using JobSchedule = Capture.Core.Data.Api.Jobs.JobSchedule;
    using JobScheduleDaily = Capture.Core.Data.Api.Jobs.JobScheduleDaily;
    using JobScheduleWeekly = Capture.Core.Data.Api.Jobs.JobScheduleWeekly;
    using JobScript = Capture.Core.Data.Api.Jobs.JobScript;

    public partial class CoreService : ICoreService
    {
        /// <summary>
        /// The SetJobScheduleWeekly by object
        /// </summary>
        /// <param name="jobScheduleWeekly">The af jobScheduleWeekly.</param>
        /// <returns>JobScheduleWeekly type</returns>
        public DataOperationResult<JobScheduleWeekly> SetJobScheduleWeeklyByObject(JobScheduleWeekly jobScheduleWeekly)
          => new DataOperationResult<JobScheduleWeekly>(JobScheduleWeeklyLogic.Set(Cluster, jobScheduleWeekly, null, null).Payload);

        /// <summary>
        /// The SetJobScheduleWeekly by Id and DayOfWeek
        /// </summary>
        /// <param name="id">The af id.</param>
        /// <param name="dayOfWeek">The af DayOfWeek.</param>
        /// <returns>JobScheduleWeekly type</returns>
        public DataOperationResult<JobScheduleWeekly> SetJobScheduleWeeklyById(Guid? id, Day? dayOfWeek)
          => new DataOperationResult<JobScheduleWeekly>(JobScheduleWeeklyLogic.Set(Cluster, null, id, dayOfWeek).Payload);

        /// <summary>
        /// The RemoveJobScheduleWeekly by Object.
        /// </summary>
        /// <param name="jobScheduleWeekly">The af jobScheduleWeekly.</param>
        /// <returns>Whether the removal succeeded.</returns>
        public DataOperationResult<bool> RemoveJobScheduleWeeklyByObject(JobScheduleWeekly jobScheduleWeekly, bool permanent)
          => new DataOperationResult<bool>(!JobScheduleWeeklyLogic.Remove(Cluster, jobScheduleWeekly, null, permanent).HasError());

        /// <summary>
        /// The RemoveJobScheduleWeekly by Id.
        /// </summary>
        /// <param name="id">The af id passed.</param>
        /// <returns>Whether the removal succeeded.</returns>
        public DataOperationResult<bool> RemoveJobScheduleWeeklyById(Guid? id, bool permanent)
          => new DataOperationResult<bool>(!JobScheduleWeeklyLogic.Remove(Cluster, null, id, permanent).HasError());

        //JobScheduleDaily
        /// <summary>
        /// The AddJobScheduleDaily by object.
        /// </summary>
        /// <param name="jobSchedule">The jobSchedule.</param>
        /// <param name="specifiedId">The specified Id.</param>
        /// <returns>JobScheduleDaily</returns>
        public DataOperationResult<JobScheduleDaily> AddJobScheduleDailyByObject(JobSchedule jobSchedule, Guid? specifiedId)
          => new DataOperationResult<JobScheduleDaily>(JobScheduleDailyLogic.Add(Cluster, jobSchedule, null, null, null, null, null, null, null, null, null, specifiedId).Payload);

        /// <summary>
        /// The AddJobScheduleDaily by Id.
        /// </summary>
        /// <param name="jobScheduleId">The jobScheduleId.</param>
        /// <param name="startTime">The starTime.</param>
        /// <param name="endTime">The endTime.</param>
        /// <param name="startHour">The startHour.</param>
        /// <param name="startMinute">The startMinute.</param>
        /// <param name="startSecond">The startSecond.</param>
        /// <param name="endHour">The endHour.</param>
        /// <param name="endMinute">The endMinute.</param>
        /// <param name="endSecond">The endSecond.</param>
        /// <param name="specifiedId">The specifiedId</param>
        /// <returns>JobScheduleDaily</returns>
        public DataOperationResult<JobScheduleDaily> AddJobScheduleDailyById(Guid? jobScheduleId, TimeSpan? startTime, TimeSpan? endTime, int? startHour, int? startMinute, int? startSecond, int? endHour, int? endMinute, int? endSecond, Guid? specifiedId)
          => new DataOperationResult<JobScheduleDaily>(JobScheduleDailyLogic.Add(Cluster, null, jobScheduleId, startTime, endTime, startHour, startMinute, startSecond, endHour, endMinute, endSecond, specifiedId).Payload);

        /// <summary>
        /// The GetJobScheduleDaily by object.
        /// </summary>
        /// <param name="jobSchedule">The jobSchedule.</param>
        /// <param name="id">The id.</param>
        /// <param name="includeDeleted">The includeDeleted.</param>
        /// <returns>JobScheduleDaily</returns>
        public DataOperationResult<JobScheduleDaily[]> GetJobScheduleDailyByObject(JobSchedule jobSchedule, Guid? id, bool? includeDeleted)
          => new DataOperationResult<JobScheduleDaily[]>(JobScheduleDailyLogic.Get(Cluster, jobSchedule, null, id, includeDeleted).Payload);

        /// <summary>
        /// The GetJobScheduleDaily by Id.
        /// </summary>
        /// <param name="jobScheduleId">The jobScheduleId.</param>
        /// <param name="id">The id.</param>
        /// <param name="includeDeleted">The includeDeleted.</param>
        /// <returns>JobScheduleDaily</returns>
        public DataOperationResult<JobScheduleDaily[]> GetJobScheduleDailyById(Guid? jobScheduleId, Guid? id, bool? includeDeleted)
          => new DataOperationResult<JobScheduleDaily[]>(JobScheduleDailyLogic.Get(Cluster, null, jobScheduleId, id, includeDeleted).Payload);

        /// <summary>
        /// The SetJobScheduleDaily by object.
        /// </summary>
        /// <param name="jobScheduleDaily">The jobScheduleDaily.</param>
        /// <returns>JobScheduleDaily</returns>
        public DataOperationResult<JobScheduleDaily> SetJobScheduleDailyByObject(JobScheduleDaily jobScheduleDaily)
          => new DataOperationResult<JobScheduleDaily>(JobScheduleDailyLogic.Set(Cluster, jobScheduleDaily, null, null, null, null, null, null, null, null, null).Payload);

        /// <summary>
        /// The SetJobScheduleDaily by Id.
        /// </summary>
        /// <param name="id">The Id.</param>
        /// <param name="startTime">The startTime.</param>
        /// <param name="endTime">The endTime.</param>
        /// <param name="startHour">The startHour.</param>
        /// <param name="startMinute">The startMinute.</param>
        /// <param name="startSecond">The startSecond.</param>
        /// <param name="endHour">The endHour.</param>
        /// <param name="endMinute">The endMinute.</param>
        /// <param name="endSecond">The endSecond.</param>
        /// <returns>JobScheduleDaily</returns>
        public DataOperationResult<JobScheduleDaily> SetJobScheduleDailyById(Guid? id, TimeSpan? startTime, TimeSpan? endTime, int? startHour, int? startMinute, int? startSecond, int? endHour, int? endMinute, int? endSecond)
          => new DataOperationResult<JobScheduleDaily>(JobScheduleDailyLogic.Set(Cluster, null, id, startTime, endTime, startHour, startMinute, startSecond, endHour, endMinute, endSecond).Payload);

        /// <summary>
        /// The RemoveJobScheduleDaily by Object.
        /// </summary>
        /// <param name="jobScheduleDaily">The jobScheduleDaily.</param>
        /// <returns>Whether the removal succeeded.</returns>
        public DataOperationResult<bool> RemoveJobScheduleDailyByObject(JobScheduleDaily jobScheduleDaily, bool permanent)
          => new DataOperationResult<bool>(!((ApiReturn)JobScheduleDailyLogic.Remove(Cluster, jobScheduleDaily, null, permanent)).HasError());

        /// <summary>
        /// The RemoveJobScheduleDaily by Id.
        /// </summary>
        /// <param name="id">The Id.</param>
        /// <returns>Whether the removal succeeded.</returns>
        public DataOperationResult<bool> RemoveJobScheduleDailyById(Guid? id, bool permanent)
          => new DataOperationResult<bool>(!((ApiReturn)JobScheduleDailyLogic.Remove(Cluster, null, id, permanent)).HasError());

        /// <summary>
        /// The AddJobSchedule by Name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="displayName">The displayName.</param>
        /// <param name="description">The description.</param>
        /// <param name="systemCreated">The systemCreated.</param>
        /// <param name="specifiedId">The specifiedId.</param>
        /// <returns>JobSchedule</returns>
        public DataOperationResult<JobSchedule> AddJobSchedule(string name, string displayName, Guid? specifiedId, string description, bool? systemCreated)
          => new DataOperationResult<JobSchedule>(JobScheduleLogic.Add(Cluster, name, displayName, specifiedId, description, systemCreated).Payload);

        /// <summary>
        /// The GetJobSchedule by Name.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="displayName">The displayName.</param>
        /// <param name="includeDeleted">The includeDeleted.</param>
        /// <param name="includeSysCreated">The includeSysCreated.</param>
        /// <returns>JobSchedule</returns>
        public DataOperationResult<JobSchedule[]> GetJobSchedule(Guid? id, string name, string displayName, bool? includeDeleted, bool? includeSysCreated)
          => new DataOperationResult<JobSchedule[]>(JobScheduleLogic.Get(Cluster, id, name, displayName, includeDeleted, includeSysCreated).Payload);

        /// <summary>
        /// The SetJobSchedule by Object.
        /// </summary>
        /// <param name="jobSchedule">The jobSchedule.</param>
        /// <returns>JobSchedule</returns>
        public DataOperationResult<JobSchedule> SetJobScheduleByObject(JobSchedule jobSchedule)
          => new DataOperationResult<JobSchedule>(JobScheduleLogic.Set(Cluster, jobSchedule, null, null, null).Payload);

        /// <summary>
        /// The SetJobSchedule by Id.
        /// </summary>
        /// <param name="jobScheduleId">The jobScheduleId.</param>
        /// <param name="name">The name.</param>
        /// <param name="displayName">The displayName.</param>
        /// <returns>JobSchedule</returns>
        public DataOperationResult<JobSchedule> SetJobScheduleById(Guid? jobScheduleId, string name, string displayName)
          => new DataOperationResult<JobSchedule>(JobScheduleLogic.Set(Cluster, null, jobScheduleId, name, displayName).Payload);

        /// <summary>
        /// The RemoveJobSchedule by Object.
        /// </summary>
        /// <param name="jobSchedule">The jobSchedule.</param>
        /// <returns>Whether the removal succeeded.</returns>
        public DataOperationResult<bool> RemoveJobScheduleByObject(JobSchedule jobSchedule, bool permanent)
            => new DataOperationResult<bool>(!JobScheduleLogic.Remove(Cluster, jobSchedule, null, permanent).HasError());

        /// <summary>
        /// The RemoveJobSchedule by Id.
        /// </summary>
        /// <param name="jobScheduleId">The jobScheduleId.</param>
        /// <returns>Whether the removal succeeded.</returns>
        public DataOperationResult<bool> RemoveJobScheduleById(Guid? jobScheduleId, bool permanent)
            => new DataOperationResult<bool>(!JobScheduleLogic.Remove(Cluster, null, jobScheduleId, permanent).HasError());

        /// <summary>
        /// The AddJobScriptWithSerializedParameter
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="scriptBlock">The scriptBlock.</param>
        /// <param name="displayName">The displayName.</param>
        /// <param name="jobType">The jobType.</param>
        /// <param name="jobScope">The jobScope.</param>
        /// <param name="parameterDefinition">The parameterDefinition.</param>
        /// <param name="isChildScript">The isChildScript.</param>
        /// <returns>JobScript</returns>
        public DataOperationResult<JobScript> AddJobScriptSerializedParameter(string name, string scriptBlock, string displayName, JobType jobType, JobScope jobScope, string parameterDefinition, bool isChildScript)
          => new DataOperationResult<JobScript>(JobScriptLogic.Add(Cluster, name, scriptBlock, displayName, jobType, jobScope, parameterDefinition, null, isChildScript).Payload);

        /// <summary>
        /// The AddJobScriptWithParameter
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="scriptBlock">The scriptBlock.</param>
        /// <param name="displayName">The displayName.</param>
        /// <param name="jobType">The jobType.</param>
        /// <param name="jobScope">The jobScope.</param>
        /// <param name="parameterList">The parameterList.</param>
        /// <param name="isChildScript">The isChildScript.</param>
        /// <returns>JobScript</returns>
        public DataOperationResult<JobScript> AddJobScriptParameter(string name, string scriptBlock, string displayName, JobType jobType, JobScope jobScope, System.Collections.Generic.List<ParameterBase> parameterList, bool isChildScript)
          => new DataOperationResult<JobScript>(JobScriptLogic.Add(Cluster, name, scriptBlock, displayName, jobType, jobScope, null, parameterList, isChildScript).Payload);

        /// <summary>
        /// The GetJobScript.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="includeDeleted">The includeDeleted.</param>
        /// <param name="jobType">The jobType.</param>
        /// <returns>JobScript</returns>
        public DataOperationResult<JobScript[]> GetJobScript(Guid? id, string name, bool? includeDeleted, JobType? jobType)
          => new DataOperationResult<JobScript[]>(JobScriptLogic.Get(Cluster, id, name, includeDeleted, jobType).Payload);

        /// <summary>
        /// The SetJobScript by Object.
        /// </summary>
        /// <param name="jobScript">The jobScript.</param>
        /// <returns>Whether the update succeeded.</returns>
        public DataOperationResult<bool> SetJobScriptByObject(JobScript jobScript)
          => new DataOperationResult<bool>(!JobScriptLogic.Set(Cluster, jobScript, null, null, null, null, null, null, null, null).HasError());

        /// <summary>
        /// The SetJobScript by Id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="displayName">The displayName.</param>
        /// <param name="scriptBlock">The scriptBlock.</param>
        /// <param name="jobType">The jobType.</param>
        /// <param name="jobScope">The jobScope.</param>
        /// <returns>Whether the update succeeded.</returns>
        public DataOperationResult<bool> SetJobScriptById(Guid? id, string name, string displayName, string scriptBlock, JobType? jobType, JobScope? jobScope)
          => new DataOperationResult<bool>(!JobScriptLogic.Set(Cluster, null, id, name, displayName, scriptBlock, jobType, jobScope, null, null).HasError());

        /// <summary>
        /// The SetJobScriptSerializedParameter.
        /// </summary>
        /// <returns>Whether the update succeeded.</returns>
        public DataOperationResult<bool> SetJobScriptSerializedParameter()
          => new DataOperationResult<bool>(!JobScriptLogic.Set(Cluster, null, null, null, null, null, null, null, null, null).HasError());

    }
}

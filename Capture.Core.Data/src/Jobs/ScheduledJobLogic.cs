namespace Capture.Core.Data.Jobs
{
  using System;
  using System.Linq;

  using ApiGenerator.Contracts.GenerationAttributes;
  using ApiGenerator.Contracts.GenerationAttributes.Class;
  using ApiGenerator.Contracts.GenerationAttributes.Method;
  using ApiGenerator.Contracts.GenerationAttributes.Parameter;
  using ApiGenerator.Contracts.Objects;
  using Capture.Core.Data.Api.Configuration;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Data.Contracts.WorkItems;
  using Capture.Core.Utility;

  [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
  public class ScheduledJobLogic
  {
    /// <summary>
    /// Schedules a job script on a job schedule. Its parameters are the text given, else the list's text form; it runs first
    /// at the given time, now when asked, else when its schedule next allows.
    /// </summary>
    [ApiMethod(Verb = "Add", Noun = "ScheduledJob")]
    public static ApiReturn<Api.Jobs.ScheduledJob> Add(
      [SessionInject] ApiParameter<ICluster> cluster,
      [ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScript> jobScript = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScriptId = null,
      [ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<string> name = null,
      ApiParameter<string> displayName = null,
      ApiParameter<DateTime?> nextRuntime = null,
      ApiParameter<bool?> runNow = null,
      ApiParameter<ParameterList> parameterList = null,
      ApiParameter<string> parameters = null,
      ApiParameter<string> limiter = null,
      ApiParameter<bool?> enabled = null,
      ApiParameter<Guid?> specifiedId = null,
      ApiParameter<bool?> systemCreated = null)
    {
      var ret = new ApiReturn<Api.Jobs.ScheduledJob>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobScriptPtr = jobScript.GetApiParameterValue();
        var jobScriptIdPtr = jobScriptPtr != null ? jobScriptPtr.Id : jobScriptId.GetApiParameterValue();
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var jobScheduleIdPtr = jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue();
        var parameterListPtr = parameterList.GetApiParameterValue();

        if (clusterPtr == null)
          ret.AddError(new ArgumentNullException("cluster"));
        if (!jobScriptIdPtr.HasValue)
          ret.AddError(new ArgumentException("JobScript object or JobScript Id required"));
        if (!jobScheduleIdPtr.HasValue)
          ret.AddError(new ArgumentException("JobSchedule object or JobSchedule Id required"));
        if (ret.HasErrors())
          return ret;

        var script = clusterPtr.JobScripts.SingleOrDefault(s => s.ID == jobScriptIdPtr);
        var schedule = clusterPtr.JobSchedules.SingleOrDefault(s => s.ID == jobScheduleIdPtr);
        if (script == null)
          ret.AddError(new Exception(string.Format("JobScript not found for Id: {0}", jobScriptIdPtr)));
        if (schedule == null)
          ret.AddError(new Exception(string.Format("JobSchedule not found for Id: {0}", jobScheduleIdPtr)));
        if (ret.HasErrors())
          return ret;

        var job = new ScheduledJob
        {
          CoreDb = clusterPtr.CoreDB,
          Id = specifiedId.GetApiParameterValue() ?? Guid.NewGuid(),
          Name = name.GetApiParameterValue(script.Name),
          DisplayName = displayName.GetApiParameterValue(script.DisplayName),
          JobScriptId = script.ID,
          JobScriptName = script.Name,
          JobScheduleId = schedule.ID,
          ScriptBlock = script.Script,
          Scope = script.JobScope,
          Type = script.JobType,
          Parameters = parameters.GetApiParameterValue() ?? (parameterListPtr != null ? parameterListPtr.ToString() : null),
          Limiter = limiter.GetApiParameterValue(),
          Enabled = enabled.GetApiParameterValue(true) ?? true,
          SystemCreated = systemCreated.GetApiParameterValue(false) ?? false,
          Status = ItemStatus.New
        };
        job.NextRuntime = runNow.GetApiParameterValue(false) == true
          ? DateTime.UtcNow
          : nextRuntime.GetApiParameterValue() ?? schedule.NextScheduleTimeUTC(DateTime.UtcNow);

        clusterPtr.CoreDB.CreateScheduledJob(job);
        ret.Payload = job;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The scheduled jobs of the script, the schedule and the id given, whose parameters match the text (a LIKE pattern) or
    /// the list, of the type given.
    /// </summary>
    [ApiMethod(Verb = "Get", Noun = "ScheduledJob")]
    [DefaultParamSet(ParamSet = "None")]
    public static ApiReturn<Api.Jobs.ScheduledJob[]> Get(
      [SessionInject] ApiParameter<ICluster> cluster,
      [ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScript> jobScript = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScriptId = null,
      [ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<Guid?> scheduledJobId = null,
      ApiParameter<ParameterList> parameterList = null,
      ApiParameter<string> parameters = null,
      ApiParameter<JobType?> type = null)
    {
      var ret = new ApiReturn<Api.Jobs.ScheduledJob[]>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        if (clusterPtr == null)
        {
          ret.AddError(new ArgumentNullException("cluster"));
          return ret;
        }

        var jobScriptPtr = jobScript.GetApiParameterValue();
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var parameterListPtr = parameterList.GetApiParameterValue();
        var jobs = clusterPtr.CoreDB.GetScheduledJobs(
          jobScriptPtr != null ? jobScriptPtr.Id : jobScriptId.GetApiParameterValue(),
          jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue(),
          scheduledJobId.GetApiParameterValue(),
          parameters.GetApiParameterValue() ?? (parameterListPtr != null ? parameterListPtr.ToString() : null),
          type.GetApiParameterValue());

        ret.Payload = jobs.Select(j => new Api.Jobs.ScheduledJob(j)).ToArray();
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Changes the scheduled job: the values of the object given, then each value given.
    /// </summary>
    [ApiMethod(Verb = "Set", Noun = "ScheduledJob")]
    public static ApiReturn<Api.Jobs.ScheduledJob> Set(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.ScheduledJob> scheduledJob = null,
      [ParamSet("ById")] ApiParameter<Guid?> scheduledJobId = null,
      ApiParameter<string> displayName = null,
      ApiParameter<DateTime?> nextRuntime = null,
      ApiParameter<bool?> runNow = null,
      ApiParameter<ParameterList> parameterList = null,
      ApiParameter<string> parameters = null,
      ApiParameter<string> limiter = null,
      ApiParameter<ItemStatus?> status = null,
      ApiParameter<bool?> enabled = null,
      ApiParameter<string> scriptBlock = null,
      ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<bool?> systemCreated = null)
    {
      var ret = new ApiReturn<Api.Jobs.ScheduledJob>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var scheduledJobPtr = scheduledJob.GetApiParameterValue();
        var scheduledJobIdPtr = scheduledJobPtr != null ? scheduledJobPtr.Id : scheduledJobId.GetApiParameterValue();

        if (clusterPtr == null)
          ret.AddError(new ArgumentNullException("cluster"));
        if (!scheduledJobIdPtr.HasValue)
          ret.AddError(new ArgumentException("ScheduledJob object or ScheduledJob Id required"));
        if (ret.HasErrors())
          return ret;

        var job = clusterPtr.CoreDB.GetScheduledJobs(null, null, scheduledJobIdPtr).SingleOrDefault();
        if (job == null)
        {
          ret.AddError(new Exception(string.Format("ScheduledJob not found for Id: {0}", scheduledJobIdPtr)));
          return ret;
        }

        if (scheduledJobPtr != null)
        {
          job.Name = scheduledJobPtr.Name;
          job.DisplayName = scheduledJobPtr.DisplayName;
          job.JobScheduleId = scheduledJobPtr.JobScheduleId;
          job.NextRuntime = scheduledJobPtr.NextRuntime;
          job.Parameters = scheduledJobPtr.Parameters;
          job.Limiter = scheduledJobPtr.Limiter;
          job.Status = scheduledJobPtr.Status;
          job.Enabled = scheduledJobPtr.Enabled;
          job.SystemCreated = scheduledJobPtr.SystemCreated;
        }

        var parameterListPtr = parameterList.GetApiParameterValue();
        job.DisplayName = job.DisplayName.SetHelper(displayName.GetApiParameterValue());
        job.NextRuntime = runNow.GetApiParameterValue(false) == true ? DateTime.UtcNow : job.NextRuntime.SetHelper(nextRuntime.GetApiParameterValue());
        job.Parameters = job.Parameters.SetHelper(parameters.GetApiParameterValue() ?? (parameterListPtr != null ? parameterListPtr.ToString() : null));
        job.Limiter = job.Limiter.SetHelper(limiter.GetApiParameterValue());
        job.Status = job.Status.SetHelper(status.GetApiParameterValue());
        job.Enabled = job.Enabled.SetHelper(enabled.GetApiParameterValue());
        job.ScriptBlock = job.ScriptBlock.SetHelper(scriptBlock.GetApiParameterValue());
        job.JobScheduleId = job.JobScheduleId.SetHelper(jobScheduleId.GetApiParameterValue());
        job.SystemCreated = job.SystemCreated.SetHelper(systemCreated.GetApiParameterValue());

        clusterPtr.CoreDB.UpdateScheduledJob(job);

        if (scheduledJobPtr != null)
          Api.Jobs.ScheduledJob.Replace(job, scheduledJobPtr);
        ret.Payload = new Api.Jobs.ScheduledJob(job);
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    [ApiMethod(Verb = "Remove", Noun = "ScheduledJob")]
    public static ApiReturn Remove(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.ScheduledJob> scheduledJob = null,
      [ParamSet("ById")] ApiParameter<Guid?> scheduledJobId = null)
    {
      var ret = new ApiReturn();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var scheduledJobPtr = scheduledJob.GetApiParameterValue();
        var scheduledJobIdPtr = scheduledJobPtr != null ? scheduledJobPtr.Id : scheduledJobId.GetApiParameterValue();

        if (clusterPtr == null)
          ret.AddError(new ArgumentNullException("cluster"));
        if (!scheduledJobIdPtr.HasValue)
          ret.AddError(new ArgumentException("ScheduledJob object or ScheduledJob Id required"));
        if (ret.HasErrors())
          return ret;

        if (!clusterPtr.CoreDB.GetScheduledJobs(null, null, scheduledJobIdPtr).Any())
        {
          ret.AddError(new Exception(string.Format("ScheduledJob not found for Id: {0}", scheduledJobIdPtr)));
          return ret;
        }
        clusterPtr.CoreDB.DeleteScheduledJob(scheduledJobId: scheduledJobIdPtr);
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The scheduled jobs that match every given filter (name and display name as LIKE patterns), ordered and paged.
    /// </summary>
    [ApiMethod(Verb = "Search", Noun = "ScheduledJob")]
    public static ApiReturn<Api.Jobs.ScheduledJob[]> Search(
      [SessionInject] ApiParameter<ICluster> cluster,
      ApiParameter<string> name = null,
      ApiParameter<string> displayName = null,
      ApiParameter<int?> lockedWorkerId = null,
      ApiParameter<int?> status = null,
      ApiParameter<Guid?> jobInstanceId = null,
      ApiParameter<DateTime?> lastRuntimeFrom = null,
      ApiParameter<DateTime?> lastRuntimeTo = null,
      ApiParameter<DateTime?> nextRuntimeFrom = null,
      ApiParameter<DateTime?> nextRuntimeTo = null,
      ApiParameter<bool?> systemCreated = null,
      ApiParameter<string> orderByColumn = null,
      ApiParameter<string> orderByDirection = null,
      ApiParameter<int?> pageSize = null,
      ApiParameter<int?> pageNumber = null)
    {
      var ret = new ApiReturn<Api.Jobs.ScheduledJob[]>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        if (clusterPtr == null)
        {
          ret.AddError(new ArgumentNullException("cluster"));
          return ret;
        }

        var result = clusterPtr.CoreDB.SearchScheduledJobs(clusterPtr.CoreDB, name.GetApiParameterValue(), displayName.GetApiParameterValue(),
          lockedWorkerId.GetApiParameterValue(), status.GetApiParameterValue(), jobInstanceId.GetApiParameterValue(),
          lastRuntimeFrom.GetApiParameterValue(), lastRuntimeTo.GetApiParameterValue(), nextRuntimeFrom.GetApiParameterValue(),
          nextRuntimeTo.GetApiParameterValue(), systemCreated.GetApiParameterValue(), orderByColumn.GetApiParameterValue(),
          orderByDirection.GetApiParameterValue(), pageSize.GetApiParameterValue(), pageNumber.GetApiParameterValue());
        ret.Payload = result.Item1.Select(j => new Api.Jobs.ScheduledJob(j)).ToArray();
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// How many scheduled jobs match every given filter; paging leaves the count alone.
    /// </summary>
    [ApiMethod(Verb = "Count", Noun = "ScheduledJob")]
    public static ApiReturn<int> SearchCount(
      [SessionInject] ApiParameter<ICluster> cluster,
      ApiParameter<string> name = null,
      ApiParameter<string> displayName = null,
      ApiParameter<int?> lockedWorkerId = null,
      ApiParameter<int?> status = null,
      ApiParameter<Guid?> jobInstanceId = null,
      ApiParameter<DateTime?> lastRuntimeFrom = null,
      ApiParameter<DateTime?> lastRuntimeTo = null,
      ApiParameter<DateTime?> nextRuntimeFrom = null,
      ApiParameter<DateTime?> nextRuntimeTo = null,
      ApiParameter<bool?> systemCreated = null,
      ApiParameter<string> orderByColumn = null,
      ApiParameter<string> orderByDirection = null,
      ApiParameter<int?> pageSize = null,
      ApiParameter<int?> pageNumber = null)
    {
      var ret = new ApiReturn<int>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        if (clusterPtr == null)
        {
          ret.AddError(new ArgumentNullException("cluster"));
          return ret;
        }

        ret.Payload = clusterPtr.CoreDB.SearchScheduledJobs(clusterPtr.CoreDB, name.GetApiParameterValue(), displayName.GetApiParameterValue(),
          lockedWorkerId.GetApiParameterValue(), status.GetApiParameterValue(), jobInstanceId.GetApiParameterValue(),
          lastRuntimeFrom.GetApiParameterValue(), lastRuntimeTo.GetApiParameterValue(), nextRuntimeFrom.GetApiParameterValue(),
          nextRuntimeTo.GetApiParameterValue(), systemCreated.GetApiParameterValue(), orderByColumn.GetApiParameterValue(),
          orderByDirection.GetApiParameterValue(), pageSize.GetApiParameterValue(), pageNumber.GetApiParameterValue()).Item2;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }
  }
}

namespace Capture.Core.Data.Jobs
{
  using System;

  using ApiGenerator.Contracts.GenerationAttributes;
  using ApiGenerator.Contracts.GenerationAttributes.Class;
  using ApiGenerator.Contracts.GenerationAttributes.Method;
  using ApiGenerator.Contracts.GenerationAttributes.Parameter;
  using ApiGenerator.Contracts.Objects;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Utility;

  [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
  public class JobScheduleIntervalLogic
  {
    /// <summary>
    /// Adds an interval at which the job schedule runs (the shortest of its intervals counts).
    /// </summary>
    [ApiMethod(Verb = "Add", Noun = "JobScheduleInterval")]
    public static ApiReturn<Api.Jobs.JobScheduleInterval> Add(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      [Required] ApiParameter<TimeSpan?> interval = null,
      ApiParameter<Guid?> specifiedId = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleInterval>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var schedule = JobScheduleLogic.Find(ret, clusterPtr, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue());
        if (!interval.GetApiParameterValue().HasValue)
          ret.AddError(new ArgumentNullException("interval"));
        if (ret.HasErrors())
          return ret;

        var part = new JobScheduleInterval(clusterPtr, interval.GetApiParameterValue().Value, false, schedule.ID,
          specifiedId.GetApiParameterValue() ?? Guid.Empty);
        JobScheduleLogic.AddPart(schedule.JobSchedulesInterval, part);
        ret.Payload = part;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The intervals of the job schedule given (else of all), of the id when given; deleted ones only when asked for.
    /// </summary>
    [ApiMethod(Verb = "Get", Noun = "JobScheduleInterval")]
    public static ApiReturn<Api.Jobs.JobScheduleInterval[]> Get(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<Guid?> id = null,
      ApiParameter<bool?> includeDeleted = null)
    {
      var jobSchedulePtr = jobSchedule.GetApiParameterValue();
      return JobScheduleLogic.GetParts(cluster, s => s.JobSchedulesInterval, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue(),
        id, includeDeleted, i => new Api.Jobs.JobScheduleInterval(i));
    }

    /// <summary>
    /// Changes the interval: the interval of the object given, then the one given.
    /// </summary>
    [ApiMethod(Verb = "Set", Noun = "JobScheduleInterval")]
    public static ApiReturn<Api.Jobs.JobScheduleInterval> Set(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleInterval> jobScheduleInterval = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<TimeSpan?> interval = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleInterval>();
      try
      {
        var intervalPtr = jobScheduleInterval.GetApiParameterValue();
        var part = (JobScheduleInterval)JobScheduleLogic.FindPart(ret, cluster.GetApiParameterValue(), s => s.JobSchedulesInterval,
          intervalPtr != null ? intervalPtr.Id : id.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        part.Interval = (intervalPtr != null ? intervalPtr.Interval : part.Interval).SetHelper(interval.GetApiParameterValue());
        part.UpdateInDB();

        if (intervalPtr != null)
          Api.Jobs.JobScheduleInterval.Replace(part, intervalPtr);
        ret.Payload = part;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Marks the interval deleted, or else deletes it.
    /// </summary>
    [ApiMethod(Verb = "Remove", Noun = "JobScheduleInterval")]
    public static ApiReturn Remove(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleInterval> jobScheduleInterval = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<bool?> permanent = null)
    {
      var intervalPtr = jobScheduleInterval.GetApiParameterValue();
      return JobScheduleLogic.RemovePart(cluster, s => s.JobSchedulesInterval, intervalPtr != null ? intervalPtr.Id : id.GetApiParameterValue(), permanent);
    }
  }
}

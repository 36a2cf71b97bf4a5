namespace Capture.Core.Data.Jobs
{
  using System;

  using ApiGenerator.Contracts.GenerationAttributes;
  using ApiGenerator.Contracts.GenerationAttributes.Class;
  using ApiGenerator.Contracts.GenerationAttributes.Method;
  using ApiGenerator.Contracts.GenerationAttributes.Parameter;
  using ApiGenerator.Contracts.Objects;
  using Capture.Core.Data.Contracts.Configuration;

  [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
  public class JobScheduleDailyLogic
  {
    private static readonly TimeSpan EndOfDay = new TimeSpan(23, 59, 59);

    /// <summary>
    /// Adds a daily window to the job schedule. Its start is the time given, else the hour, minute and second given (each one
    /// left out: midnight's); its end likewise, each one left out taken from 23:59:59.
    /// </summary>
    [ApiMethod(Verb = "Add", Noun = "JobScheduleDaily")]
    public static ApiReturn<Api.Jobs.JobScheduleDaily> Add(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<TimeSpan?> startTime = null,
      ApiParameter<TimeSpan?> endTime = null,
      ApiParameter<int?> startHour = null,
      ApiParameter<int?> startMinute = null,
      ApiParameter<int?> startSecond = null,
      ApiParameter<int?> endHour = null,
      ApiParameter<int?> endMinute = null,
      ApiParameter<int?> endSecond = null,
      ApiParameter<Guid?> specifiedId = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleDaily>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var schedule = JobScheduleLogic.Find(ret, clusterPtr, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        var daily = new JobScheduleDaily(clusterPtr, Time(startTime, startHour, startMinute, startSecond, TimeSpan.Zero),
          Time(endTime, endHour, endMinute, endSecond, EndOfDay), false, schedule.ID, specifiedId.GetApiParameterValue() ?? Guid.Empty);
        JobScheduleLogic.AddPart(schedule.JobSchedulesDaily, daily);
        ret.Payload = daily;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The daily windows of the job schedule given (else of all), of the id when given; deleted ones only when asked for.
    /// </summary>
    [ApiMethod(Verb = "Get", Noun = "JobScheduleDaily")]
    public static ApiReturn<Api.Jobs.JobScheduleDaily[]> Get(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<Guid?> id = null,
      ApiParameter<bool?> includeDeleted = null)
    {
      var jobSchedulePtr = jobSchedule.GetApiParameterValue();
      return JobScheduleLogic.GetParts(cluster, s => s.JobSchedulesDaily, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue(),
        id, includeDeleted, d => new Api.Jobs.JobScheduleDaily(d));
    }

    /// <summary>
    /// Changes the daily window: the times of the object given, then the start and end given, else the hour, minute and
    /// second given (each one left out stays).
    /// </summary>
    [ApiMethod(Verb = "Set", Noun = "JobScheduleDaily")]
    public static ApiReturn<Api.Jobs.JobScheduleDaily> Set(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleDaily> jobScheduleDaily = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<TimeSpan?> startTime = null,
      ApiParameter<TimeSpan?> endTime = null,
      ApiParameter<int?> startHour = null,
      ApiParameter<int?> startMinute = null,
      ApiParameter<int?> startSecond = null,
      ApiParameter<int?> endHour = null,
      ApiParameter<int?> endMinute = null,
      ApiParameter<int?> endSecond = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleDaily>();
      try
      {
        var dailyPtr = jobScheduleDaily.GetApiParameterValue();
        var daily = (JobScheduleDaily)JobScheduleLogic.FindPart(ret, cluster.GetApiParameterValue(), s => s.JobSchedulesDaily,
          dailyPtr != null ? dailyPtr.Id : id.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        var source = dailyPtr ?? new Api.Jobs.JobScheduleDaily(daily);
        daily.StartTime = Time(startTime, startHour, startMinute, startSecond, source.StartTime);
        daily.EndTime = Time(endTime, endHour, endMinute, endSecond, source.EndTime);
        daily.UpdateInDB();

        if (dailyPtr != null)
          Api.Jobs.JobScheduleDaily.Replace(daily, dailyPtr);
        ret.Payload = daily;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Marks the daily window deleted, or else deletes it.
    /// </summary>
    [ApiMethod(Verb = "Remove", Noun = "JobScheduleDaily")]
    public static ApiReturn Remove(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleDaily> jobScheduleDaily = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<bool?> permanent = null)
    {
      var dailyPtr = jobScheduleDaily.GetApiParameterValue();
      return JobScheduleLogic.RemovePart(cluster, s => s.JobSchedulesDaily, dailyPtr != null ? dailyPtr.Id : id.GetApiParameterValue(), permanent);
    }

    /// <summary>
    /// The time given, else the hour, minute and second given with those left out taken from the current time.
    /// </summary>
    private static TimeSpan Time(ApiParameter<TimeSpan?> time, ApiParameter<int?> hour, ApiParameter<int?> minute, ApiParameter<int?> second, TimeSpan current)
    {
      return time.GetApiParameterValue() ?? new TimeSpan(hour.GetApiParameterValue() ?? current.Hours, minute.GetApiParameterValue() ?? current.Minutes,
        second.GetApiParameterValue() ?? current.Seconds);
    }
  }
}

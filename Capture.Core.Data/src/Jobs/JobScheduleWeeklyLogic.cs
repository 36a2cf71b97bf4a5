namespace Capture.Core.Data.Jobs
{
  using System;

  using ApiGenerator.Contracts.GenerationAttributes;
  using ApiGenerator.Contracts.GenerationAttributes.Class;
  using ApiGenerator.Contracts.GenerationAttributes.Method;
  using ApiGenerator.Contracts.GenerationAttributes.Parameter;
  using ApiGenerator.Contracts.Objects;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Utility;

  [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
  public class JobScheduleWeeklyLogic
  {
    /// <summary>
    /// Adds a day of the week (or weekdays, or the weekend) on which the job schedule runs.
    /// </summary>
    [ApiMethod(Verb = "Add", Noun = "JobScheduleWeekly")]
    public static ApiReturn<Api.Jobs.JobScheduleWeekly> Add(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      [Required] ApiParameter<Day?> dayOfWeek = null,
      ApiParameter<Guid?> specifiedId = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleWeekly>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var schedule = JobScheduleLogic.Find(ret, clusterPtr, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue());
        if (!dayOfWeek.GetApiParameterValue().HasValue)
          ret.AddError(new ArgumentNullException("dayOfWeek"));
        if (ret.HasErrors())
          return ret;

        var weekly = new JobScheduleWeekly(clusterPtr, dayOfWeek.GetApiParameterValue().Value, false, schedule.ID,
          specifiedId.GetApiParameterValue() ?? Guid.Empty);
        JobScheduleLogic.AddPart(schedule.JobSchedulesWeekly, weekly);
        ret.Payload = weekly;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The weekly days of the job schedule given (else of all), of the id when given; deleted ones only when asked for.
    /// </summary>
    [ApiMethod(Verb = "Get", Noun = "JobScheduleWeekly")]
    public static ApiReturn<Api.Jobs.JobScheduleWeekly[]> Get(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<Guid?> id = null,
      ApiParameter<bool?> includeDeleted = null)
    {
      var jobSchedulePtr = jobSchedule.GetApiParameterValue();
      return JobScheduleLogic.GetParts(cluster, s => s.JobSchedulesWeekly, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue(),
        id, includeDeleted, w => new Api.Jobs.JobScheduleWeekly(w));
    }

    /// <summary>
    /// Changes the weekly day: the day of the object given, then the day given.
    /// </summary>
    [ApiMethod(Verb = "Set", Noun = "JobScheduleWeekly")]
    public static ApiReturn<Api.Jobs.JobScheduleWeekly> Set(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleWeekly> jobScheduleWeekly = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<Day?> dayOfWeek = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleWeekly>();
      try
      {
        var weeklyPtr = jobScheduleWeekly.GetApiParameterValue();
        var weekly = (JobScheduleWeekly)JobScheduleLogic.FindPart(ret, cluster.GetApiParameterValue(), s => s.JobSchedulesWeekly,
          weeklyPtr != null ? weeklyPtr.Id : id.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        weekly.DayOfWeek = (weeklyPtr != null ? weeklyPtr.DayOfWeek : weekly.DayOfWeek).SetHelper(dayOfWeek.GetApiParameterValue());
        weekly.UpdateInDB();

        if (weeklyPtr != null)
          Api.Jobs.JobScheduleWeekly.Replace(weekly, weeklyPtr);
        ret.Payload = weekly;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Marks the weekly day deleted, or else deletes it.
    /// </summary>
    [ApiMethod(Verb = "Remove", Noun = "JobScheduleWeekly")]
    public static ApiReturn Remove(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleWeekly> jobScheduleWeekly = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<bool?> permanent = null)
    {
      var weeklyPtr = jobScheduleWeekly.GetApiParameterValue();
      return JobScheduleLogic.RemovePart(cluster, s => s.JobSchedulesWeekly, weeklyPtr != null ? weeklyPtr.Id : id.GetApiParameterValue(), permanent);
    }
  }
}

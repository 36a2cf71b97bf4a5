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
  public class JobScheduleMonthlyLogic
  {
    /// <summary>
    /// Adds a day of the month (or its last day) on which the job schedule runs.
    /// </summary>
    [ApiMethod(Verb = "Add", Noun = "JobScheduleMonthly")]
    public static ApiReturn<Api.Jobs.JobScheduleMonthly> Add(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<int?> day = null,
      ApiParameter<bool?> lastDay = null,
      ApiParameter<Guid?> specifiedId = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleMonthly>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var schedule = JobScheduleLogic.Find(ret, clusterPtr, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        var monthly = new JobScheduleMonthly(clusterPtr, day.GetApiParameterValue() ?? 0, lastDay.GetApiParameterValue() ?? false, false, schedule.ID,
          specifiedId.GetApiParameterValue() ?? Guid.Empty);
        JobScheduleLogic.AddPart(schedule.JobSchedulesMonthly, monthly);
        ret.Payload = monthly;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The days of the month of the job schedule given (else of all), of the id when given; deleted ones only when asked for.
    /// </summary>
    [ApiMethod(Verb = "Get", Noun = "JobScheduleMonthly")]
    public static ApiReturn<Api.Jobs.JobScheduleMonthly[]> Get(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<Guid?> id = null,
      ApiParameter<bool?> includeDeleted = null)
    {
      var jobSchedulePtr = jobSchedule.GetApiParameterValue();
      return JobScheduleLogic.GetParts(cluster, s => s.JobSchedulesMonthly, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue(),
        id, includeDeleted, m => new Api.Jobs.JobScheduleMonthly(m));
    }

    /// <summary>
    /// Changes the day of the month: the day and last day of the object given, then each value given.
    /// </summary>
    [ApiMethod(Verb = "Set", Noun = "JobScheduleMonthly")]
    public static ApiReturn<Api.Jobs.JobScheduleMonthly> Set(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleMonthly> jobScheduleMonthly = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<int?> day = null,
      ApiParameter<bool?> lastDay = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScheduleMonthly>();
      try
      {
        var monthlyPtr = jobScheduleMonthly.GetApiParameterValue();
        var monthly = (JobScheduleMonthly)JobScheduleLogic.FindPart(ret, cluster.GetApiParameterValue(), s => s.JobSchedulesMonthly,
          monthlyPtr != null ? monthlyPtr.Id : id.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        monthly.Day = (monthlyPtr != null ? monthlyPtr.Day : monthly.Day).SetHelper(day.GetApiParameterValue());
        monthly.LastDay = (monthlyPtr != null ? monthlyPtr.LastDay : monthly.LastDay).SetHelper(lastDay.GetApiParameterValue());
        monthly.UpdateInDB();

        if (monthlyPtr != null)
          Api.Jobs.JobScheduleMonthly.Replace(monthly, monthlyPtr);
        ret.Payload = monthly;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Marks the day of the month deleted, or else deletes it.
    /// </summary>
    [ApiMethod(Verb = "Remove", Noun = "JobScheduleMonthly")]
    public static ApiReturn Remove(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScheduleMonthly> jobScheduleMonthly = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<bool?> permanent = null)
    {
      var monthlyPtr = jobScheduleMonthly.GetApiParameterValue();
      return JobScheduleLogic.RemovePart(cluster, s => s.JobSchedulesMonthly, monthlyPtr != null ? monthlyPtr.Id : id.GetApiParameterValue(), permanent);
    }
  }
}

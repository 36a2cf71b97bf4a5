namespace Capture.Core.Data.Jobs
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using ApiGenerator.Contracts.GenerationAttributes;
  using ApiGenerator.Contracts.GenerationAttributes.Class;
  using ApiGenerator.Contracts.GenerationAttributes.Method;
  using ApiGenerator.Contracts.GenerationAttributes.Parameter;
  using ApiGenerator.Contracts.Objects;
  using Capture.Core.Data.Contracts.Configuration;
  using Capture.Core.Data.Contracts.Jobs;
  using Capture.Core.Utility;

  [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
  public class JobScheduleLogic
  {
    /// <summary>
    /// Adds a job schedule without parts; its display name is its name unless one is given.
    /// </summary>
    [ApiMethod(Verb = "Add", Noun = "JobSchedule")]
    public static ApiReturn<Api.Jobs.JobSchedule> Add(
      [SessionInject] ApiParameter<ICluster> cluster,
      ApiParameter<string> name = null,
      ApiParameter<string> displayName = null,
      ApiParameter<Guid?> specifiedId = null,
      ApiParameter<string> description = null,
      ApiParameter<bool?> systemCreated = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobSchedule>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        if (clusterPtr == null)
        {
          ret.AddError(new ArgumentNullException("cluster"));
          return ret;
        }

        var namePtr = name.GetApiParameterValue();
        var schedule = new JobSchedule(clusterPtr, namePtr, displayName.GetApiParameterValue() ?? namePtr, description.GetApiParameterValue(),
          systemCreated.GetApiParameterValue() ?? false, specifiedId.GetApiParameterValue() ?? Guid.Empty);
        schedule.AddToDB();
        clusterPtr.JobSchedules.Add(schedule);
        ret.Payload = schedule;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The job schedules of the id, name and display name given; deleted and system-created ones only when asked for.
    /// </summary>
    [ApiMethod(Verb = "Get", Noun = "JobSchedule")]
    public static ApiReturn<Api.Jobs.JobSchedule[]> Get(
      [SessionInject] ApiParameter<ICluster> cluster,
      ApiParameter<Guid?> id = null,
      ApiParameter<string> name = null,
      ApiParameter<string> displayName = null,
      ApiParameter<bool?> includeDeleted = null,
      ApiParameter<bool?> includeSysCreated = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobSchedule[]>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        if (clusterPtr == null)
        {
          ret.AddError(new ArgumentNullException("cluster"));
          return ret;
        }

        var idPtr = id.GetApiParameterValue();
        var namePtr = name.GetApiParameterValue();
        var displayNamePtr = displayName.GetApiParameterValue();
        ret.Payload = clusterPtr.JobSchedules.Where(s => (!idPtr.HasValue || s.ID == idPtr)
            && (namePtr == null || string.Equals(s.Name, namePtr, StringComparison.OrdinalIgnoreCase))
            && (displayNamePtr == null || string.Equals(s.DisplayName, displayNamePtr, StringComparison.OrdinalIgnoreCase))
            && (includeDeleted.GetApiParameterValue() == true || !s.Deleted)
            && (includeSysCreated.GetApiParameterValue() == true || !s.SystemCreated))
          .Select(s => new Api.Jobs.JobSchedule(s)).ToArray();
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Changes the job schedule: the name, display name and description of the object given, then each value given.
    /// </summary>
    [ApiMethod(Verb = "Set", Noun = "JobSchedule")]
    public static ApiReturn<Api.Jobs.JobSchedule> Set(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<string> name = null,
      ApiParameter<string> displayName = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobSchedule>();
      try
      {
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var schedule = (JobSchedule)Find(ret, cluster.GetApiParameterValue(), jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        var source = jobSchedulePtr ?? new Api.Jobs.JobSchedule(schedule);
        schedule.Name = source.Name.SetHelper(name.GetApiParameterValue());
        schedule.DisplayName = source.DisplayName.SetHelper(displayName.GetApiParameterValue());
        schedule.Description = source.Description;
        schedule.UpdateInDB();

        if (jobSchedulePtr != null)
          Api.Jobs.JobSchedule.Replace(schedule, jobSchedulePtr);
        ret.Payload = schedule;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Marks the job schedule deleted, or else deletes it with its parts.
    /// </summary>
    [ApiMethod(Verb = "Remove", Noun = "JobSchedule")]
    public static ApiReturn Remove(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobSchedule> jobSchedule = null,
      [ParamSet("ById")] ApiParameter<Guid?> jobScheduleId = null,
      ApiParameter<bool?> permanent = null)
    {
      var ret = new ApiReturn();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobSchedulePtr = jobSchedule.GetApiParameterValue();
        var schedule = (JobSchedule)Find(ret, clusterPtr, jobSchedulePtr != null ? jobSchedulePtr.Id : jobScheduleId.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        if (permanent.GetApiParameterValue() == true)
        {
          foreach (var part in schedule.JobSchedulesDaily.Cast<IJobSchedulePart>().Concat(schedule.JobSchedulesWeekly.Cast<IJobSchedulePart>())
            .Concat(schedule.JobSchedulesMonthly.Cast<IJobSchedulePart>()).Concat(schedule.JobSchedulesInterval.Cast<IJobSchedulePart>()))
          {
            part.RemoveFromDB();
          }
          schedule.RemoveFromDB();
          clusterPtr.JobSchedules.Remove(schedule);
        }
        else
        {
          schedule.Deleted = true;
          schedule.UpdateInDB();
        }
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The cached job schedule of the id; an error in ret where no id is given or none has it.
    /// </summary>
    internal static IJobSchedule Find(ApiReturn ret, ICluster cluster, Guid? jobScheduleId)
    {
      if (cluster == null)
        ret.AddError(new ArgumentNullException("cluster"));
      if (!jobScheduleId.HasValue)
        ret.AddError(new ArgumentException("JobSchedule object or JobSchedule Id required"));
      if (ret.HasErrors())
        return null;

      var schedule = cluster.JobSchedules.SingleOrDefault(s => s.ID == jobScheduleId);
      if (schedule == null)
        ret.AddError(new Exception(string.Format("JobSchedule not found for Id: {0}", jobScheduleId)));
      return schedule;
    }

    /// <summary>
    /// The part of the id among the parts (of one kind) of every cached job schedule; an error in ret where no id is given or
    /// none has it.
    /// </summary>
    internal static T FindPart<T>(ApiReturn ret, ICluster cluster, Func<IJobSchedule, List<T>> parts, Guid? id) where T : class
    {
      var noun = typeof(T).Name.Substring(1);
      if (cluster == null)
        ret.AddError(new ArgumentNullException("cluster"));
      if (!id.HasValue)
        ret.AddError(new ArgumentException(string.Format("{0} object or {0} Id required", noun)));
      if (ret.HasErrors())
        return null;

      var part = cluster.JobSchedules.SelectMany(parts).SingleOrDefault(p => ((IJobSchedulePart)p).ID == id);
      if (part == null)
        ret.AddError(new Exception(string.Format("{0} not found for Id: {1}", noun, id)));
      return part;
    }

    /// <summary>
    /// The parts (of one kind) of the job schedule given, else of all; only the one of the id when given; deleted ones only
    /// when asked for.
    /// </summary>
    internal static ApiReturn<TApi[]> GetParts<T, TApi>(ApiParameter<ICluster> cluster, Func<IJobSchedule, List<T>> parts, Guid? jobScheduleId,
      ApiParameter<Guid?> id, ApiParameter<bool?> includeDeleted, Func<T, TApi> toApi) where T : class
    {
      var ret = new ApiReturn<TApi[]>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        if (clusterPtr == null)
        {
          ret.AddError(new ArgumentNullException("cluster"));
          return ret;
        }

        var idPtr = id.GetApiParameterValue();
        ret.Payload = clusterPtr.JobSchedules.Where(s => !jobScheduleId.HasValue || s.ID == jobScheduleId).SelectMany(parts)
          .Where(p => (!idPtr.HasValue || ((IJobSchedulePart)p).ID == idPtr) && (includeDeleted.GetApiParameterValue() == true || !((IJobSchedulePart)p).Deleted))
          .Select(toApi).ToArray();
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Writes the part and adds it to its schedule's list, which the schedule's next run time reads.
    /// </summary>
    internal static void AddPart<T>(List<T> parts, T part) where T : class
    {
      ((IJobSchedulePart)part).AddToDB();
      parts.Add(part);
    }

    /// <summary>
    /// Deletes the part of the id and drops it from its schedule's list, or else marks it deleted.
    /// </summary>
    internal static ApiReturn RemovePart<T>(ApiParameter<ICluster> cluster, Func<IJobSchedule, List<T>> parts, Guid? id, ApiParameter<bool?> permanent)
      where T : class
    {
      var ret = new ApiReturn();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var part = FindPart(ret, clusterPtr, parts, id);
        if (ret.HasErrors())
          return ret;

        var row = (IJobSchedulePart)part;
        if (permanent.GetApiParameterValue() == true)
        {
          row.RemoveFromDB();
          clusterPtr.JobSchedules.ForEach(s => parts(s).Remove(part));
        }
        else
        {
          row.Deleted = true;
          row.UpdateInDB();
        }
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }
  }
}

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
  public class JobScriptLogic
  {
    /// <summary>
    /// Adds a job script, version 1, with its parameters as the list given, else as their serialized definition; its display
    /// name is its name unless one is given.
    /// </summary>
    [ApiMethod(Verb = "Add", Noun = "JobScript")]
    public static ApiReturn<Api.Jobs.JobScript> Add(
      [SessionInject] ApiParameter<ICluster> cluster,
      ApiParameter<string> name = null,
      ApiParameter<string> scriptBlock = null,
      ApiParameter<string> displayName = null,
      ApiParameter<JobType> jobType = null,
      ApiParameter<JobScope> jobScope = null,
      ApiParameter<string> parameterDefinition = null,
      ApiParameter<List<ParameterBase>> parameterList = null,
      ApiParameter<bool> isChildScript = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScript>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        if (clusterPtr == null)
        {
          ret.AddError(new ArgumentNullException("cluster"));
          return ret;
        }

        var namePtr = name.GetApiParameterValue();
        var parameterListPtr = parameterList.GetApiParameterValue();
        var displayNamePtr = displayName.GetApiParameterValue() ?? namePtr;
        var script = parameterListPtr != null
          ? new JobScript(clusterPtr.CoreDB, namePtr, displayNamePtr, scriptBlock.GetApiParameterValue(), parameterListPtr,
            jobType.GetApiParameterValue(), jobScope.GetApiParameterValue(), 1, isChildScript.GetApiParameterValue())
          : new JobScript(clusterPtr.CoreDB, namePtr, displayNamePtr, scriptBlock.GetApiParameterValue(), parameterDefinition.GetApiParameterValue(),
            jobType.GetApiParameterValue(), jobScope.GetApiParameterValue(), 1, isChildScript.GetApiParameterValue());
        script.AddToDB();
        clusterPtr.JobScripts.Add(script);
        ret.Payload = script;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// The job scripts of the id, name and type given; deleted ones only when asked for.
    /// </summary>
    [ApiMethod(Verb = "Get", Noun = "JobScript")]
    public static ApiReturn<Api.Jobs.JobScript[]> Get(
      [SessionInject] ApiParameter<ICluster> cluster,
      ApiParameter<Guid?> id = null,
      ApiParameter<string> name = null,
      ApiParameter<bool?> includeDeleted = null,
      ApiParameter<JobType?> jobType = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScript[]>();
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
        var jobTypePtr = jobType.GetApiParameterValue();
        ret.Payload = clusterPtr.JobScripts.Where(s => (!idPtr.HasValue || s.ID == idPtr)
            && (namePtr == null || string.Equals(s.Name, namePtr, StringComparison.OrdinalIgnoreCase))
            && (includeDeleted.GetApiParameterValue() == true || !s.Deleted)
            && (!jobTypePtr.HasValue || s.JobType == jobTypePtr))
          .Select(s => new Api.Jobs.JobScript(s)).ToArray();
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Changes the job script in place (its id and version stay, so the scheduled jobs on it run the new script): the values
    /// of the object given, then each value given; the parameters as the list given, else as the definition given.
    /// </summary>
    [ApiMethod(Verb = "Set", Noun = "JobScript")]
    public static ApiReturn<Api.Jobs.JobScript> Set(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScript> jobScript = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<string> name = null,
      ApiParameter<string> displayName = null,
      ApiParameter<string> scriptBlock = null,
      ApiParameter<JobType?> jobType = null,
      ApiParameter<JobScope?> jobScope = null,
      ApiParameter<string> parameterDefinition = null,
      ApiParameter<List<ParameterBase>> parameterList = null)
    {
      var ret = new ApiReturn<Api.Jobs.JobScript>();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobScriptPtr = jobScript.GetApiParameterValue();
        var script = Find(ret, clusterPtr, jobScriptPtr != null ? jobScriptPtr.Id : id.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        var source = jobScriptPtr ?? new Api.Jobs.JobScript(script);
        var parameterListPtr = parameterList.GetApiParameterValue();
        script.Name = source.Name.SetHelper(name.GetApiParameterValue());
        script.DisplayName = source.DisplayName.SetHelper(displayName.GetApiParameterValue());
        script.Script = source.Script.SetHelper(scriptBlock.GetApiParameterValue());
        script.JobType = source.JobType.SetHelper(jobType.GetApiParameterValue());
        script.JobScope = source.JobScope.SetHelper(jobScope.GetApiParameterValue());
        script.IsChildScript = source.IsChildScript;
        script.ParameterDefinition = parameterListPtr != null
          ? JobScript.GetParametersString(parameterListPtr)
          : source.ParameterDefinition.SetHelper(parameterDefinition.GetApiParameterValue());
        script.UpdateInDB();

        if (jobScriptPtr != null)
          Api.Jobs.JobScript.Replace(script, jobScriptPtr);
        ret.Payload = script;
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    /// <summary>
    /// Marks the job script deleted, or else deletes it.
    /// </summary>
    [ApiMethod(Verb = "Remove", Noun = "JobScript")]
    public static ApiReturn Remove(
      [SessionInject] ApiParameter<ICluster> cluster,
      [Pipeline, ParamSet("ByObject")] ApiParameter<Api.Jobs.JobScript> jobScript = null,
      [ParamSet("ById")] ApiParameter<Guid?> id = null,
      ApiParameter<bool?> permanent = null)
    {
      var ret = new ApiReturn();
      try
      {
        var clusterPtr = cluster.GetApiParameterValue();
        var jobScriptPtr = jobScript.GetApiParameterValue();
        var script = Find(ret, clusterPtr, jobScriptPtr != null ? jobScriptPtr.Id : id.GetApiParameterValue());
        if (ret.HasErrors())
          return ret;

        if (permanent.GetApiParameterValue() == true)
        {
          script.RemoveFromDB();
          clusterPtr.JobScripts.Remove(script);
        }
        else
        {
          script.Deleted = true;
          script.UpdateInDB();
        }
      }
      catch (Exception ex)
      {
        ret.AddError(ex);
      }
      return ret;
    }

    private static JobScript Find(ApiReturn ret, ICluster cluster, Guid? id)
    {
      if (cluster == null)
        ret.AddError(new ArgumentNullException("cluster"));
      if (!id.HasValue)
        ret.AddError(new ArgumentException("JobScript object or JobScript Id required"));
      if (ret.HasErrors())
        return null;

      var script = (JobScript)cluster.JobScripts.SingleOrDefault(s => s.ID == id);
      if (script == null)
        ret.AddError(new Exception(string.Format("JobScript not found for Id: {0}", id)));
      return script;
    }
  }
}

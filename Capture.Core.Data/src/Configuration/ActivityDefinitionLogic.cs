using System;
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Jobs;
using ApiActivityDefinition = Capture.Core.Data.Api.Configuration.ActivityDefinition;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// The step definitions that activities are made from: the role that runs them, their script and their parameters, kept
    /// both as a list and as its XML text; a manual step's definition also holds the columns of its manual queue.
    /// </summary>
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
    public class ActivityDefinitionLogic
    {
        [ApiMethod(Verb = "Add", Noun = "ActivityDefinition")]
        public static ApiReturn<ApiActivityDefinition> Add(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<Guid?> definitionBaseId,
            ApiParameter<int> version,
            [Required] ApiParameter<string> name,
            ApiParameter<ActivityScope> stepScope,
            ApiParameter<ActivityType> stepType,
            ApiParameter<Guid?> specifiedId,
            ApiParameter<bool> active,
            [Required] ApiParameter<Guid> roleId,
            ApiParameter<string> scriptBlock,
            ApiParameter<string> category,
            ApiParameter<string> initScript,
            [ParamSet("SerializedParameter")] ApiParameter<string> parameterDefinition = null,
            [ParamSet("Parameter")] ApiParameter<List<ParameterBase>> parametersList = null)
        {
            var ret = new ApiReturn<ApiActivityDefinition>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var namePtr = name.GetApiParameterValue();
                var roleIdPtr = roleId.GetApiParameterValue();

                if (clusterPtr == null)
                    ret.AddError(new ArgumentNullException("cluster"));
                if (string.IsNullOrWhiteSpace(namePtr))
                    ret.AddError(new ArgumentNullException("name"));
                if (ret.HasErrors())
                    return ret;

                if (!clusterPtr.Roles.Any(r => r.ID == roleIdPtr))
                {
                    ret.AddError(new Exception(string.Format("Role not found for Id: {0}", roleIdPtr)));
                    return ret;
                }

                var id = specifiedId.GetApiParameterValue() ?? Guid.NewGuid();
                var definition = new ActivityDefinition
                {
                    ManagementDb = new ManagementDB(clusterPtr),
                    ID = id,
                    DefinitionBaseId = definitionBaseId.GetApiParameterValue() ?? id,
                    Version = version.GetApiParameterValue(1),
                    Name = namePtr,
                    ActivityScope = stepScope.GetApiParameterValue(),
                    ActivityType = stepType.GetApiParameterValue(),
                    Active = active.GetApiParameterValue(true),
                    RoleID = roleIdPtr,
                    ScriptBlock = scriptBlock.GetApiParameterValue(),
                    Category = category.GetApiParameterValue(),
                    InitScript = initScript.GetApiParameterValue()
                };
                SetParameters(definition, parameterDefinition.GetApiParameterValue(), parametersList.GetApiParameterValue());
                definition.AddToDB();
                clusterPtr.ActivityDefinitions.Add(definition);
                ret.Payload = definition;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// The definitions by id, name, the activity made from one, or type (the manual queue definitions are those of type Manual).
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "ActivityDefinition")]
        public static ApiReturn<ApiActivityDefinition[]> Get([SessionInject] ApiParameter<ICluster> cluster, ApiParameter<Guid?> id = null,
            ApiParameter<string> name = null, ApiParameter<Api.Configuration.Activity> activity = null, ApiParameter<ActivityType?> activityType = null)
        {
            var ret = new ApiReturn<ApiActivityDefinition[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var idPtr = id.GetApiParameterValue();
                var namePtr = name.GetApiParameterValue();
                var activityPtr = activity.GetApiParameterValue();
                var activityTypePtr = activityType.GetApiParameterValue();

                if (clusterPtr == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                    return ret;
                }

                ret.Payload = clusterPtr.ActivityDefinitions.Where(d => (!idPtr.HasValue || d.ID == idPtr)
                        && (string.IsNullOrWhiteSpace(namePtr) || d.Name == namePtr)
                        && (activityPtr == null || d.ID == activityPtr.DefinitionID)
                        && (!activityTypePtr.HasValue || d.ActivityType == activityTypePtr))
                    .Select(d => (ApiActivityDefinition)(ActivityDefinition)d).ToArray();
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// Writes the definition; its parameters from the list when it holds any, else from the text. The manual queue columns
        /// it carries take the place of the definition's own.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "ActivityDefinition")]
        public static ApiReturn<ApiActivityDefinition> Set([SessionInject] ApiParameter<ICluster> cluster,
            [Required, Pipeline] ApiParameter<ApiActivityDefinition> stepDefinition)
        {
            var ret = new ApiReturn<ApiActivityDefinition>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var stepDefinitionPtr = stepDefinition.GetApiParameterValue();
                var definition = Find(ret, clusterPtr, stepDefinitionPtr);
                if (definition == null)
                    return ret;

                definition.SetProperty("DefinitionBaseId", stepDefinitionPtr.DefinitionBaseId);
                definition.SetProperty("RoleID", stepDefinitionPtr.RoleID);
                definition.SetProperty("Version", stepDefinitionPtr.Version);
                definition.SetProperty("Name", stepDefinitionPtr.Name);
                definition.SetProperty("ActivityScope", stepDefinitionPtr.ActivityScope);
                definition.SetProperty("ScriptBlock", stepDefinitionPtr.ScriptBlock);
                definition.SetProperty("ActivityType", stepDefinitionPtr.ActivityType);
                definition.SetProperty("Active", stepDefinitionPtr.Active);
                definition.SetProperty("Category", stepDefinitionPtr.Category);
                definition.SetProperty("InitScript", stepDefinitionPtr.InitScript);
                SetParameters(definition, stepDefinitionPtr.ParameterDefinition, stepDefinitionPtr.ParameterList);
                definition.UpdateInDB();

                if (stepDefinitionPtr.ManualQueueColumns != null)
                {
                    definition.ManualQueueColumns.ForEach(clusterPtr.CoreDB.RemoveManualQueueColumn);
                    foreach (var column in stepDefinitionPtr.ManualQueueColumns)
                    {
                        clusterPtr.CoreDB.InsertManualQueueColumn(new ManualQueueColumn(column) { ActivityDefinitionID = definition.ID });
                    }
                    definition.ManualQueueColumns = clusterPtr.CoreDB.GetManualQueueColumns().Where(c => c.ActivityDefinitionID == definition.ID).ToList();
                }
                ApiActivityDefinition.Replace(definition, stepDefinitionPtr);
                ret.Payload = definition;
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// Removes a definition, with its manual queue columns, that no activity is made from: its work items would lose their step.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "ActivityDefinition")]
        public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster, [Required, Pipeline] ApiParameter<ApiActivityDefinition> stepDefinition)
        {
            var ret = new ApiReturn();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var definition = Find(ret, clusterPtr, stepDefinition.GetApiParameterValue());
                if (definition == null)
                    return ret;

                if (clusterPtr.AllActivities.Any(a => a.DefinitionID == definition.ID))
                {
                    ret.AddError(new Exception(string.Format("Cannot remove ActivityDefinition {0}: activities are made from it.", definition.Name)));
                    return ret;
                }
                definition.ManualQueueColumns.ForEach(clusterPtr.CoreDB.RemoveManualQueueColumn);
                definition.RemoveFromDB();
                clusterPtr.ActivityDefinitions.Remove(definition);
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }

        /// <summary>
        /// Sets both forms of the parameters: the text made from the list when it holds any, else the given text, and the list read from that.
        /// </summary>
        private static void SetParameters(ActivityDefinition definition, string parameterDefinition, List<ParameterBase> parametersList)
        {
            definition.ParameterDefinition = parametersList != null && parametersList.Count > 0 ? JobScript.GetParametersString(parametersList) : parameterDefinition;
            definition.ParameterList = JobScript.SetParameters(definition.ParameterDefinition) ?? new List<ParameterBase>();
        }

        /// <summary>
        /// The cluster's definition of the given one's id; null, with the error added, when there is none.
        /// </summary>
        private static ActivityDefinition Find(ApiReturn ret, ICluster cluster, ApiActivityDefinition stepDefinition)
        {
            if (cluster == null)
                ret.AddError(new ArgumentNullException("cluster"));
            if (stepDefinition == null)
                ret.AddError(new ArgumentNullException("stepDefinition"));
            if (ret.HasErrors())
                return null;

            var definition = cluster.ActivityDefinitions.SingleOrDefault(d => d.ID == stepDefinition.Id) as ActivityDefinition;
            if (definition == null)
                ret.AddError(new Exception(string.Format("ActivityDefinition not found for Id: {0}", stepDefinition.Id)));
            return definition;
        }
    }
}

namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Configuration;
    using Capture.Core.Data.Contracts.Configuration;
    using CoreServiceTypes;

    /// <summary>Request for RemoveServiceEndpointServiceEndpoint.</summary>
    [Serializable]
    [KnownType(typeof(RemoveServiceEndpointServiceEndpointCommandRequest))]
    public class RemoveServiceEndpointServiceEndpointCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveServiceEndpointServiceEndpoint;
        public ServiceEndpoint Endpoint;

        public RemoveServiceEndpointServiceEndpointCommandRequest(ServiceEndpoint endpoint)
        {
            this.Endpoint = endpoint;
        }
    }

    /// <summary>Request for RemoveServiceEndpointServiceName.</summary>
    [Serializable]
    [KnownType(typeof(RemoveServiceEndpointServiceNameCommandRequest))]
    public class RemoveServiceEndpointServiceNameCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveServiceEndpointServiceName;
        public string ServiceName;
        public string MachineName;

        public RemoveServiceEndpointServiceNameCommandRequest(string serviceName, string machineName)
        {
            this.ServiceName = serviceName;
            this.MachineName = machineName;
        }
    }

    /// <summary>Request for GetStepDefinition.</summary>
    [Serializable]
    [KnownType(typeof(GetStepDefinitionCommandRequest))]
    public class GetStepDefinitionCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetStepDefinition;
        public Guid? Id;
        public string Name;
        public Activity Activity;

        public GetStepDefinitionCommandRequest(Guid? id, string name, Activity Activity)
        {
            this.Id = id;
            this.Name = name;
            this.Activity = Activity;
        }
    }

    /// <summary>Request for AddStepDefinitionSerializedParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddStepDefinitionSerializedParameterCommandRequest))]
    public class AddStepDefinitionSerializedParameterCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddStepDefinitionSerializedParameter;
        public Guid? DefinitionBaseId;
        public int Version;
        public string Name;
        public ActivityScope StepScope;
        public ActivityType StepType;
        public Guid? SpecifiedId;
        public bool Active;
        public Guid RoleId;
        public string ScriptBlock;
        public string Category;
        public string InitScript;
        public string ParameterDefinition;

        public AddStepDefinitionSerializedParameterCommandRequest(Guid? definitionBaseId, int version, string name, ActivityScope stepScope, ActivityType stepType, Guid? specifiedId, bool active, Guid roleId, string scriptBlock, string category, string initScript, string parameterDefinition)
        {
            this.DefinitionBaseId = definitionBaseId;
            this.Version = version;
            this.Name = name;
            this.StepScope = stepScope;
            this.StepType = stepType;
            this.SpecifiedId = specifiedId;
            this.Active = active;
            this.RoleId = roleId;
            this.ScriptBlock = scriptBlock;
            this.Category = category;
            this.InitScript = initScript;
            this.ParameterDefinition = parameterDefinition;
        }
    }

    /// <summary>Request for AddStepDefinitionParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddStepDefinitionParameterCommandRequest))]
    public class AddStepDefinitionParameterCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddStepDefinitionParameter;
        public Guid? DefinitionBaseId;
        public int Version;
        public string Name;
        public ActivityScope StepScope;
        public ActivityType StepType;
        public Guid? SpecifiedId;
        public bool Active;
        public Guid RoleId;
        public string ScriptBlock;
        public string Category;
        public string InitScript;
        public List<ParameterBase> ParametersList;

        public AddStepDefinitionParameterCommandRequest(Guid? definitionBaseId, int version, string name, ActivityScope stepScope, ActivityType stepType, Guid? specifiedId, bool active, Guid roleId, string scriptBlock, string category, string initScript, List<ParameterBase> parametersList)
        {
            this.DefinitionBaseId = definitionBaseId;
            this.Version = version;
            this.Name = name;
            this.StepScope = stepScope;
            this.StepType = stepType;
            this.SpecifiedId = specifiedId;
            this.Active = active;
            this.RoleId = roleId;
            this.ScriptBlock = scriptBlock;
            this.Category = category;
            this.InitScript = initScript;
            this.ParametersList = parametersList;
        }
    }

    /// <summary>Request for SetStepDefinition.</summary>
    [Serializable]
    [KnownType(typeof(SetStepDefinitionCommandRequest))]
    public class SetStepDefinitionCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetStepDefinition;
        public ActivityDefinition StepDefinition;

        public SetStepDefinitionCommandRequest(ActivityDefinition stepDefinition)
        {
            this.StepDefinition = stepDefinition;
        }
    }

    /// <summary>Request for RemoveStepDefinition.</summary>
    [Serializable]
    [KnownType(typeof(RemoveStepDefinitionCommandRequest))]
    public class RemoveStepDefinitionCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveStepDefinition;
        public ActivityDefinition StepDefinition;

        public RemoveStepDefinitionCommandRequest(ActivityDefinition stepDefinition)
        {
            this.StepDefinition = stepDefinition;
        }
    }

    /// <summary>Request for AddWorkerById.</summary>
    [Serializable]
    [KnownType(typeof(AddWorkerByIdCommandRequest))]
    public class AddWorkerByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddWorkerById;
        public Role Role;
        public short WorkflowThreads;
        public int PollingInterval;
        public short JobThreads;
        public string HoursToRun;
        public string MachineName;
        public string ServiceName;

        public AddWorkerByIdCommandRequest(Role role, short workflowThreads, int pollingInterval, short jobThreads, string hoursToRun, string machineName, string serviceName)
        {
            this.Role = role;
            this.WorkflowThreads = workflowThreads;
            this.PollingInterval = pollingInterval;
            this.JobThreads = jobThreads;
            this.HoursToRun = hoursToRun;
            this.MachineName = machineName;
            this.ServiceName = serviceName;
        }
    }

    /// <summary>Request for GetWorker.</summary>
    [Serializable]
    [KnownType(typeof(GetWorkerCommandRequest))]
    public class GetWorkerCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetWorker;
        public int? Id;
        public string MachineName;
        public string ServiceName;

        public GetWorkerCommandRequest(int? id, string machineName, string serviceName)
        {
            this.Id = id;
            this.MachineName = machineName;
            this.ServiceName = serviceName;
        }
    }

    /// <summary>Request for SetWorker.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkerCommandRequest))]
    public class SetWorkerCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorker;
        public Worker Worker;

        public SetWorkerCommandRequest(Worker worker)
        {
            this.Worker = worker;
        }
    }

    /// <summary>Request for SyncWorkerById.</summary>
    [Serializable]
    [KnownType(typeof(SyncWorkerByIdCommandRequest))]
    public class SyncWorkerByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SyncWorkerById;
        public int? WorkerId;
        public bool? WaitForConfirmation;

        public SyncWorkerByIdCommandRequest(int? workerId, bool? waitForConfirmation)
        {
            this.WorkerId = workerId;
            this.WaitForConfirmation = waitForConfirmation;
        }
    }

    /// <summary>Request for RemoveWorker.</summary>
    [Serializable]
    [KnownType(typeof(RemoveWorkerCommandRequest))]
    public class RemoveWorkerCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveWorker;
        public Worker Worker;

        public RemoveWorkerCommandRequest(Worker worker)
        {
            this.Worker = worker;
        }
    }

    /// <summary>Request for SyncWorkerByObject.</summary>
    [Serializable]
    [KnownType(typeof(SyncWorkerByObjectCommandRequest))]
    public class SyncWorkerByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SyncWorkerByObject;
        public Worker Worker;
        public bool? WaitForConfirmation;

        public SyncWorkerByObjectCommandRequest(Worker worker, bool? waitForConfirmation)
        {
            this.Worker = worker;
            this.WaitForConfirmation = waitForConfirmation;
        }
    }

    /// <summary>Request for AddWorkflow.</summary>
    [Serializable]
    [KnownType(typeof(AddWorkflowCommandRequest))]
    public class AddWorkflowCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddWorkflow;
        public Guid? SpecifiedGuid;
        public Guid? WorkflowBaseID;
        public string Name;
        public WorkItemType WorkItemType;

        public AddWorkflowCommandRequest(Guid? specifiedGuid, Guid? workflowBaseID, string name, WorkItemType workItemType)
        {
            this.SpecifiedGuid = specifiedGuid;
            this.WorkflowBaseID = workflowBaseID;
            this.Name = name;
            this.WorkItemType = workItemType;
        }
    }

    /// <summary>Request for GetWorkflow.</summary>
    [Serializable]
    [KnownType(typeof(GetWorkflowCommandRequest))]
    public class GetWorkflowCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetWorkflow;
        public Guid? Id;
        public string Name;
        public int? Version;
        public bool? IncludePending;

        public GetWorkflowCommandRequest(Guid? id, string name, int? version, bool? includePending)
        {
            this.Id = id;
            this.Name = name;
            this.Version = version;
            this.IncludePending = includePending;
        }
    }

    /// <summary>Request for SetWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkflowByObjectCommandRequest))]
    public class SetWorkflowByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkflowByObject;
        public ActivityProcess Workflow;

        public SetWorkflowByObjectCommandRequest(ActivityProcess workflow)
        {
            this.Workflow = workflow;
        }
    }

    /// <summary>Request for SetWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkflowByIdCommandRequest))]
    public class SetWorkflowByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkflowById;
        public Guid? WorkflowId;
        public Guid? FirstStepId;
        public WorkItemType? WorkItemType;

        public SetWorkflowByIdCommandRequest(Guid? workflowId, Guid? firstStepId, WorkItemType? workItemType)
        {
            this.WorkflowId = workflowId;
            this.FirstStepId = firstStepId;
            this.WorkItemType = workItemType;
        }
    }

    /// <summary>Request for RemoveWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveWorkflowByObjectCommandRequest))]
    public class RemoveWorkflowByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveWorkflowByObject;
        public ActivityProcess Workflow;
        public bool IncludeActivitys;

        public RemoveWorkflowByObjectCommandRequest(ActivityProcess workflow, bool includeActivitys)
        {
            this.Workflow = workflow;
            this.IncludeActivitys = includeActivitys;
        }
    }

    /// <summary>Request for RemoveWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveWorkflowByIdCommandRequest))]
    public class RemoveWorkflowByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveWorkflowById;
        public Guid? WorkflowId;
        public bool IncludeActivitys;

        public RemoveWorkflowByIdCommandRequest(Guid? workflowId, bool includeActivitys)
        {
            this.WorkflowId = workflowId;
            this.IncludeActivitys = includeActivitys;
        }
    }

    /// <summary>Request for CopyWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(CopyWorkflowByObjectCommandRequest))]
    public class CopyWorkflowByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CopyWorkflowByObject;
        public ActivityProcess WorkflowFrom;
        public string CopiedName;
        public Guid? SpecifiedGuid;

        public CopyWorkflowByObjectCommandRequest(ActivityProcess workflowFrom, string copiedName, Guid? specifiedGuid)
        {
            this.WorkflowFrom = workflowFrom;
            this.CopiedName = copiedName;
            this.SpecifiedGuid = specifiedGuid;
        }
    }

    /// <summary>Request for CopyWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(CopyWorkflowByIdCommandRequest))]
    public class CopyWorkflowByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CopyWorkflowById;
        public Guid? WorkflowId;
        public string CopiedName;
        public Guid? SpecifiedGuid;

        public CopyWorkflowByIdCommandRequest(Guid? workflowId, string copiedName, Guid? specifiedGuid)
        {
            this.WorkflowId = workflowId;
            this.CopiedName = copiedName;
            this.SpecifiedGuid = specifiedGuid;
        }
    }

    /// <summary>Request for CheckOutWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(CheckOutWorkflowByObjectCommandRequest))]
    public class CheckOutWorkflowByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckOutWorkflowByObject;
        public ActivityProcess Workflow;
        public string UserToken;

        public CheckOutWorkflowByObjectCommandRequest(ActivityProcess workflow, string userToken)
        {
            this.Workflow = workflow;
            this.UserToken = userToken;
        }
    }

    /// <summary>Request for CheckOutWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(CheckOutWorkflowByIdCommandRequest))]
    public class CheckOutWorkflowByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckOutWorkflowById;
        public Guid? WorkflowId;
        public string UserToken;

        public CheckOutWorkflowByIdCommandRequest(Guid? workflowId, string userToken)
        {
            this.WorkflowId = workflowId;
            this.UserToken = userToken;
        }
    }

    /// <summary>Request for CheckInWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(CheckInWorkflowByObjectCommandRequest))]
    public class CheckInWorkflowByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckInWorkflowByObject;
        public ActivityProcess WorkflowCheckedOut;
        public string UserToken;
        public bool? UpdateInflight;
        public Activity InFlightStep;

        public CheckInWorkflowByObjectCommandRequest(ActivityProcess workflowCheckedOut, string userToken, bool? updateInflight, Activity inFlightStep)
        {
            this.WorkflowCheckedOut = workflowCheckedOut;
            this.UserToken = userToken;
            this.UpdateInflight = updateInflight;
            this.InFlightStep = inFlightStep;
        }
    }

    /// <summary>Request for CheckInWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(CheckInWorkflowByIdCommandRequest))]
    public class CheckInWorkflowByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckInWorkflowById;
        public Guid? WorkflowIdCheckedOut;
        public string UserToken;
        public bool? UpdateInflight;
        public Activity InFlightStep;

        public CheckInWorkflowByIdCommandRequest(Guid? workflowIdCheckedOut, string userToken, bool? updateInflight, Activity inFlightStep)
        {
            this.WorkflowIdCheckedOut = workflowIdCheckedOut;
            this.UserToken = userToken;
            this.UpdateInflight = updateInflight;
            this.InFlightStep = inFlightStep;
        }
    }

    /// <summary>Request for UndoCheckOutWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(UndoCheckOutWorkflowByObjectCommandRequest))]
    public class UndoCheckOutWorkflowByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.UndoCheckOutWorkflowByObject;
        public ActivityProcess WorkflowCheckedOut;
        public string UserToken;

        public UndoCheckOutWorkflowByObjectCommandRequest(ActivityProcess workflowCheckedOut, string userToken)
        {
            this.WorkflowCheckedOut = workflowCheckedOut;
            this.UserToken = userToken;
        }
    }

    /// <summary>Request for UndoCheckOutWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(UndoCheckOutWorkflowByIdCommandRequest))]
    public class UndoCheckOutWorkflowByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.UndoCheckOutWorkflowById;
        public Guid? WorkflowId;
        public string UserToken;

        public UndoCheckOutWorkflowByIdCommandRequest(Guid? workflowId, string userToken)
        {
            this.WorkflowId = workflowId;
            this.UserToken = userToken;
        }
    }

    /// <summary>Request for AddActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddActivityByObjectCommandRequest))]
    public class AddActivityByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddActivityByObject;
        public ActivityProcess Workflow;
        public Guid? SpecifiedGuid;
        public Guid? PositiveNextActivity;
        public Guid? NegativeNextActivity;
        public short RetryCount;
        public Guid DefinitionID;
        public string ActivityParameters;
        public string RoutingExpression;
        public Guid? BreakoutWorkflowId;
        public string MetaData;

        public AddActivityByObjectCommandRequest(ActivityProcess workflow, Guid? specifiedGuid, Guid? PositiveNextActivity, Guid? NegativeNextActivity, short retryCount, Guid definitionID, string ActivityParameters, string routingExpression, Guid? breakoutWorkflowId, string metaData)
        {
            this.Workflow = workflow;
            this.SpecifiedGuid = specifiedGuid;
            this.PositiveNextActivity = PositiveNextActivity;
            this.NegativeNextActivity = NegativeNextActivity;
            this.RetryCount = retryCount;
            this.DefinitionID = definitionID;
            this.ActivityParameters = ActivityParameters;
            this.RoutingExpression = routingExpression;
            this.BreakoutWorkflowId = breakoutWorkflowId;
            this.MetaData = metaData;
        }
    }

    /// <summary>Request for AddActivityById.</summary>
    [Serializable]
    [KnownType(typeof(AddActivityByIdCommandRequest))]
    public class AddActivityByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddActivityById;
        public Guid? WorkflowId;
        public Guid? SpecifiedGuid;
        public Guid? PositiveNextActivity;
        public Guid? NegativeNextActivity;
        public short RetryCount;
        public Guid DefinitionID;
        public string ActivityParameters;
        public string RoutingExpression;
        public Guid? BreakoutWorkflowId;
        public string MetaData;

        public AddActivityByIdCommandRequest(Guid? workflowId, Guid? specifiedGuid, Guid? PositiveNextActivity, Guid? NegativeNextActivity, short retryCount, Guid definitionID, string ActivityParameters, string routingExpression, Guid? breakoutWorkflowId, string metaData)
        {
            this.WorkflowId = workflowId;
            this.SpecifiedGuid = specifiedGuid;
            this.PositiveNextActivity = PositiveNextActivity;
            this.NegativeNextActivity = NegativeNextActivity;
            this.RetryCount = retryCount;
            this.DefinitionID = definitionID;
            this.ActivityParameters = ActivityParameters;
            this.RoutingExpression = routingExpression;
            this.BreakoutWorkflowId = breakoutWorkflowId;
            this.MetaData = metaData;
        }
    }

    /// <summary>Request for GetActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetActivityByObjectCommandRequest))]
    public class GetActivityByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetActivityByObject;
        public ActivityProcess Workflow;
        public string Name;
        public Guid? Id;

        public GetActivityByObjectCommandRequest(ActivityProcess workflow, string name, Guid? id)
        {
            this.Workflow = workflow;
            this.Name = name;
            this.Id = id;
        }
    }

    /// <summary>Request for GetActivityById.</summary>
    [Serializable]
    [KnownType(typeof(GetActivityByIdCommandRequest))]
    public class GetActivityByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetActivityById;
        public Guid? WorkflowId;
        public string Name;
        public Guid? Id;

        public GetActivityByIdCommandRequest(Guid? workflowId, string name, Guid? id)
        {
            this.WorkflowId = workflowId;
            this.Name = name;
            this.Id = id;
        }
    }

    /// <summary>Request for SetActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetActivityByObjectCommandRequest))]
    public class SetActivityByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetActivityByObject;
        public Activity Activity;

        public SetActivityByObjectCommandRequest(Activity Activity)
        {
            this.Activity = Activity;
        }
    }

    /// <summary>Request for SetActivityById.</summary>
    [Serializable]
    [KnownType(typeof(SetActivityByIdCommandRequest))]
    public class SetActivityByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetActivityById;
        public Guid? ActivityId;
        public Guid? PositiveNextActivity;
        public Guid? NegativeNextActivity;
        public Guid? DefinitionID;
        public short? RetryCount;
        public string MetaData;
        public string ActivityParameters;
        public string RoutingExpression;

        public SetActivityByIdCommandRequest(Guid? ActivityId, Guid? PositiveNextActivity, Guid? NegativeNextActivity, Guid? definitionID, short? retryCount, string metaData, string ActivityParameters, string routingExpression)
        {
            this.ActivityId = ActivityId;
            this.PositiveNextActivity = PositiveNextActivity;
            this.NegativeNextActivity = NegativeNextActivity;
            this.DefinitionID = definitionID;
            this.RetryCount = retryCount;
            this.MetaData = metaData;
            this.ActivityParameters = ActivityParameters;
            this.RoutingExpression = routingExpression;
        }
    }

    /// <summary>Request for RemoveActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveActivityByObjectCommandRequest))]
    public class RemoveActivityByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveActivityByObject;
        public Activity Activity;

        public RemoveActivityByObjectCommandRequest(Activity Activity)
        {
            this.Activity = Activity;
        }
    }

    /// <summary>Request for RemoveActivityById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveActivityByIdCommandRequest))]
    public class RemoveActivityByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveActivityById;
        public Guid? ActivityId;

        public RemoveActivityByIdCommandRequest(Guid? ActivityId)
        {
            this.ActivityId = ActivityId;
        }
    }
}

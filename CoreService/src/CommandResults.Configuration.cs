namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Configuration;
    using CoreServiceTypes;
    using CoreServiceTypes.Common;

    /// <summary>Result of GetWorkflowLite.</summary>
    [Serializable]
    [KnownType(typeof(GetWorkflowLiteCommandResult))]
    public class GetWorkflowLiteCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetWorkflowLite;

        public GetWorkflowLiteCommandResult(DataOperationResult<ActivityProcess[]> GetWorkflowLite)
        {
            OperationResult = GetWorkflowLite;
        }
    }

    /// <summary>Result of RemoveServiceEndpointServiceEndpoint.</summary>
    [Serializable]
    [KnownType(typeof(RemoveServiceEndpointServiceEndpointCommandResult))]
    public class RemoveServiceEndpointServiceEndpointCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveServiceEndpointServiceEndpoint;

        public RemoveServiceEndpointServiceEndpointCommandResult(OperationResult RemoveServiceEndpointServiceEndpoint)
        {
            OperationResult = RemoveServiceEndpointServiceEndpoint;
        }
    }

    /// <summary>Result of RemoveServiceEndpointServiceName.</summary>
    [Serializable]
    [KnownType(typeof(RemoveServiceEndpointServiceNameCommandResult))]
    public class RemoveServiceEndpointServiceNameCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveServiceEndpointServiceName;

        public RemoveServiceEndpointServiceNameCommandResult(OperationResult RemoveServiceEndpointServiceName)
        {
            OperationResult = RemoveServiceEndpointServiceName;
        }
    }

    /// <summary>Result of GetStepDefinition.</summary>
    [Serializable]
    [KnownType(typeof(GetStepDefinitionCommandResult))]
    public class GetStepDefinitionCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityDefinition[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetStepDefinition;

        public GetStepDefinitionCommandResult(DataOperationResult<ActivityDefinition[]> GetStepDefinition)
        {
            OperationResult = GetStepDefinition;
        }
    }

    /// <summary>Result of AddStepDefinitionSerializedParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddStepDefinitionSerializedParameterCommandResult))]
    public class AddStepDefinitionSerializedParameterCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityDefinition> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddStepDefinitionSerializedParameter;

        public AddStepDefinitionSerializedParameterCommandResult(DataOperationResult<ActivityDefinition> AddStepDefinitionSerializedParameter)
        {
            OperationResult = AddStepDefinitionSerializedParameter;
        }
    }

    /// <summary>Result of AddStepDefinitionParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddStepDefinitionParameterCommandResult))]
    public class AddStepDefinitionParameterCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityDefinition> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddStepDefinitionParameter;

        public AddStepDefinitionParameterCommandResult(DataOperationResult<ActivityDefinition> AddStepDefinitionParameter)
        {
            OperationResult = AddStepDefinitionParameter;
        }
    }

    /// <summary>Result of SetStepDefinition.</summary>
    [Serializable]
    [KnownType(typeof(SetStepDefinitionCommandResult))]
    public class SetStepDefinitionCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityDefinition> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetStepDefinition;

        public SetStepDefinitionCommandResult(DataOperationResult<ActivityDefinition> SetStepDefinition)
        {
            OperationResult = SetStepDefinition;
        }
    }

    /// <summary>Result of RemoveStepDefinition.</summary>
    [Serializable]
    [KnownType(typeof(RemoveStepDefinitionCommandResult))]
    public class RemoveStepDefinitionCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveStepDefinition;

        public RemoveStepDefinitionCommandResult(OperationResult RemoveStepDefinition)
        {
            OperationResult = RemoveStepDefinition;
        }
    }

    /// <summary>Result of AddWorkerById.</summary>
    [Serializable]
    [KnownType(typeof(AddWorkerByIdCommandResult))]
    public class AddWorkerByIdCommandResult : ICommandResult
    {
        public DataOperationResult<Worker> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddWorkerById;

        public AddWorkerByIdCommandResult(DataOperationResult<Worker> AddWorkerById)
        {
            OperationResult = AddWorkerById;
        }
    }

    /// <summary>Result of GetWorker.</summary>
    [Serializable]
    [KnownType(typeof(GetWorkerCommandResult))]
    public class GetWorkerCommandResult : ICommandResult
    {
        public DataOperationResult<Worker[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetWorker;

        public GetWorkerCommandResult(DataOperationResult<Worker[]> GetWorker)
        {
            OperationResult = GetWorker;
        }
    }

    /// <summary>Result of SetWorker.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkerCommandResult))]
    public class SetWorkerCommandResult : ICommandResult
    {
        public DataOperationResult<Worker> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorker;

        public SetWorkerCommandResult(DataOperationResult<Worker> SetWorker)
        {
            OperationResult = SetWorker;
        }
    }

    /// <summary>Result of SyncWorkerById.</summary>
    [Serializable]
    [KnownType(typeof(SyncWorkerByIdCommandResult))]
    public class SyncWorkerByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SyncWorkerById;

        public SyncWorkerByIdCommandResult(DataOperationResult<bool> SyncWorkerById)
        {
            OperationResult = SyncWorkerById;
        }
    }

    /// <summary>Result of RemoveWorker.</summary>
    [Serializable]
    [KnownType(typeof(RemoveWorkerCommandResult))]
    public class RemoveWorkerCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveWorker;

        public RemoveWorkerCommandResult(OperationResult RemoveWorker)
        {
            OperationResult = RemoveWorker;
        }
    }

    /// <summary>Result of SyncWorkerByObject.</summary>
    [Serializable]
    [KnownType(typeof(SyncWorkerByObjectCommandResult))]
    public class SyncWorkerByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SyncWorkerByObject;

        public SyncWorkerByObjectCommandResult(DataOperationResult<bool> SyncWorkerByObject)
        {
            OperationResult = SyncWorkerByObject;
        }
    }

    /// <summary>Result of AddWorkflow.</summary>
    [Serializable]
    [KnownType(typeof(AddWorkflowCommandResult))]
    public class AddWorkflowCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddWorkflow;

        public AddWorkflowCommandResult(DataOperationResult<ActivityProcess> AddWorkflow)
        {
            OperationResult = AddWorkflow;
        }
    }

    /// <summary>Result of GetWorkflow.</summary>
    [Serializable]
    [KnownType(typeof(GetWorkflowCommandResult))]
    public class GetWorkflowCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetWorkflow;

        public GetWorkflowCommandResult(DataOperationResult<ActivityProcess[]> GetWorkflow)
        {
            OperationResult = GetWorkflow;
        }
    }

    /// <summary>Result of SetWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkflowByObjectCommandResult))]
    public class SetWorkflowByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkflowByObject;

        public SetWorkflowByObjectCommandResult(DataOperationResult<ActivityProcess> SetWorkflowByObject)
        {
            OperationResult = SetWorkflowByObject;
        }
    }

    /// <summary>Result of SetWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkflowByIdCommandResult))]
    public class SetWorkflowByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkflowById;

        public SetWorkflowByIdCommandResult(DataOperationResult<ActivityProcess> SetWorkflowById)
        {
            OperationResult = SetWorkflowById;
        }
    }

    /// <summary>Result of RemoveWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveWorkflowByObjectCommandResult))]
    public class RemoveWorkflowByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveWorkflowByObject;

        public RemoveWorkflowByObjectCommandResult(DataOperationResult<bool> RemoveWorkflowByObject)
        {
            OperationResult = RemoveWorkflowByObject;
        }
    }

    /// <summary>Result of RemoveWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveWorkflowByIdCommandResult))]
    public class RemoveWorkflowByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveWorkflowById;

        public RemoveWorkflowByIdCommandResult(DataOperationResult<bool> RemoveWorkflowById)
        {
            OperationResult = RemoveWorkflowById;
        }
    }

    /// <summary>Result of CopyWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(CopyWorkflowByObjectCommandResult))]
    public class CopyWorkflowByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CopyWorkflowByObject;

        public CopyWorkflowByObjectCommandResult(DataOperationResult<ActivityProcess> CopyWorkflowByObject)
        {
            OperationResult = CopyWorkflowByObject;
        }
    }

    /// <summary>Result of CopyWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(CopyWorkflowByIdCommandResult))]
    public class CopyWorkflowByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CopyWorkflowById;

        public CopyWorkflowByIdCommandResult(DataOperationResult<ActivityProcess> CopyWorkflowById)
        {
            OperationResult = CopyWorkflowById;
        }
    }

    /// <summary>Result of CheckOutWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(CheckOutWorkflowByObjectCommandResult))]
    public class CheckOutWorkflowByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckOutWorkflowByObject;

        public CheckOutWorkflowByObjectCommandResult(DataOperationResult<ActivityProcess> CheckOutWorkflowByObject)
        {
            OperationResult = CheckOutWorkflowByObject;
        }
    }

    /// <summary>Result of CheckOutWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(CheckOutWorkflowByIdCommandResult))]
    public class CheckOutWorkflowByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckOutWorkflowById;

        public CheckOutWorkflowByIdCommandResult(DataOperationResult<ActivityProcess> CheckOutWorkflowById)
        {
            OperationResult = CheckOutWorkflowById;
        }
    }

    /// <summary>Result of CheckInWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(CheckInWorkflowByObjectCommandResult))]
    public class CheckInWorkflowByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckInWorkflowByObject;

        public CheckInWorkflowByObjectCommandResult(DataOperationResult<ActivityProcess> CheckInWorkflowByObject)
        {
            OperationResult = CheckInWorkflowByObject;
        }
    }

    /// <summary>Result of CheckInWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(CheckInWorkflowByIdCommandResult))]
    public class CheckInWorkflowByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CheckInWorkflowById;

        public CheckInWorkflowByIdCommandResult(DataOperationResult<ActivityProcess> CheckInWorkflowById)
        {
            OperationResult = CheckInWorkflowById;
        }
    }

    /// <summary>Result of UndoCheckOutWorkflowByObject.</summary>
    [Serializable]
    [KnownType(typeof(UndoCheckOutWorkflowByObjectCommandResult))]
    public class UndoCheckOutWorkflowByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.UndoCheckOutWorkflowByObject;

        public UndoCheckOutWorkflowByObjectCommandResult(DataOperationResult<ActivityProcess> UndoCheckOutWorkflowByObject)
        {
            OperationResult = UndoCheckOutWorkflowByObject;
        }
    }

    /// <summary>Result of UndoCheckOutWorkflowById.</summary>
    [Serializable]
    [KnownType(typeof(UndoCheckOutWorkflowByIdCommandResult))]
    public class UndoCheckOutWorkflowByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ActivityProcess> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.UndoCheckOutWorkflowById;

        public UndoCheckOutWorkflowByIdCommandResult(DataOperationResult<ActivityProcess> UndoCheckOutWorkflowById)
        {
            OperationResult = UndoCheckOutWorkflowById;
        }
    }

    /// <summary>Result of AddActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddActivityByObjectCommandResult))]
    public class AddActivityByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<Activity> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddActivityByObject;

        public AddActivityByObjectCommandResult(DataOperationResult<Activity> AddActivityByObject)
        {
            OperationResult = AddActivityByObject;
        }
    }

    /// <summary>Result of AddActivityById.</summary>
    [Serializable]
    [KnownType(typeof(AddActivityByIdCommandResult))]
    public class AddActivityByIdCommandResult : ICommandResult
    {
        public DataOperationResult<Activity> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddActivityById;

        public AddActivityByIdCommandResult(DataOperationResult<Activity> AddActivityById)
        {
            OperationResult = AddActivityById;
        }
    }

    /// <summary>Result of GetActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetActivityByObjectCommandResult))]
    public class GetActivityByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<Activity[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetActivityByObject;

        public GetActivityByObjectCommandResult(DataOperationResult<Activity[]> GetActivityByObject)
        {
            OperationResult = GetActivityByObject;
        }
    }

    /// <summary>Result of GetActivityById.</summary>
    [Serializable]
    [KnownType(typeof(GetActivityByIdCommandResult))]
    public class GetActivityByIdCommandResult : ICommandResult
    {
        public DataOperationResult<Activity[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetActivityById;

        public GetActivityByIdCommandResult(DataOperationResult<Activity[]> GetActivityById)
        {
            OperationResult = GetActivityById;
        }
    }

    /// <summary>Result of SetActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetActivityByObjectCommandResult))]
    public class SetActivityByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<Activity> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetActivityByObject;

        public SetActivityByObjectCommandResult(DataOperationResult<Activity> SetActivityByObject)
        {
            OperationResult = SetActivityByObject;
        }
    }

    /// <summary>Result of SetActivityById.</summary>
    [Serializable]
    [KnownType(typeof(SetActivityByIdCommandResult))]
    public class SetActivityByIdCommandResult : ICommandResult
    {
        public DataOperationResult<Activity> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetActivityById;

        public SetActivityByIdCommandResult(DataOperationResult<Activity> SetActivityById)
        {
            OperationResult = SetActivityById;
        }
    }

    /// <summary>Result of RemoveActivityByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveActivityByObjectCommandResult))]
    public class RemoveActivityByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveActivityByObject;

        public RemoveActivityByObjectCommandResult(DataOperationResult<bool> RemoveActivityByObject)
        {
            OperationResult = RemoveActivityByObject;
        }
    }

    /// <summary>Result of RemoveActivityById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveActivityByIdCommandResult))]
    public class RemoveActivityByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveActivityById;

        public RemoveActivityByIdCommandResult(DataOperationResult<bool> RemoveActivityById)
        {
            OperationResult = RemoveActivityById;
        }
    }

    /// <summary>Result of GetLogs.</summary>
    [Serializable]
    [KnownType(typeof(GetLogsCommandResult))]
    public class GetLogsCommandResult : ICommandResult
    {
        public DataOperationResult<List<LogEntry>> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetLogs;

        public GetLogsCommandResult(DataOperationResult<List<LogEntry>> GetLogs)
        {
            OperationResult = GetLogs;
        }
    }

    /// <summary>Result of InsertLogEntry.</summary>
    [Serializable]
    [KnownType(typeof(InsertLogEntryCommandResult))]
    public class InsertLogEntryCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.InsertLogEntry;

        public InsertLogEntryCommandResult(OperationResult InsertLogEntry)
        {
            OperationResult = InsertLogEntry;
        }
    }
}

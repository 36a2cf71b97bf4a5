namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Configuration;
    using Capture.Core.Data.Api.WorkItems;
    using CoreServiceTypes;
    using CoreServiceTypes.Common;

    /// <summary>Result of GetManualQueueDefinitions.</summary>
    [Serializable]
    [KnownType(typeof(GetManualQueueDefinitionsCommandResult))]
    public class GetManualQueueDefinitionsCommandResult : ICommandResult
    {
        public DataOperationResult<List<ActivityDefinition>> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetManualQueueDefinitions;

        public GetManualQueueDefinitionsCommandResult(DataOperationResult<List<ActivityDefinition>> GetManualQueueDefinitions)
        {
            OperationResult = GetManualQueueDefinitions;
        }
    }

    /// <summary>Result of GetManualQueueDelta.</summary>
    [Serializable]
    [KnownType(typeof(GetManualQueueDeltaCommandResult))]
    public class GetManualQueueDeltaCommandResult : ICommandResult
    {
        public DataOperationResult<Capture.Core.Data.WorkItems.ManualQueueDelta> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetManualQueueDelta;

        public GetManualQueueDeltaCommandResult(DataOperationResult<Capture.Core.Data.WorkItems.ManualQueueDelta> GetManualQueueDelta)
        {
            OperationResult = GetManualQueueDelta;
        }
    }

    /// <summary>Result of SearchManualQueue.</summary>
    [Serializable]
    [KnownType(typeof(SearchManualQueueCommandResult))]
    public class SearchManualQueueCommandResult : ICommandResult
    {
        public DataOperationResult<Capture.Core.Data.WorkItems.ManualQueueItem[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SearchManualQueue;

        public SearchManualQueueCommandResult(DataOperationResult<Capture.Core.Data.WorkItems.ManualQueueItem[]> SearchManualQueue)
        {
            OperationResult = SearchManualQueue;
        }
    }

    /// <summary>Result of AddHold.</summary>
    [Serializable]
    [KnownType(typeof(AddHoldCommandResult))]
    public class AddHoldCommandResult : ICommandResult
    {
        public DataOperationResult<Hold> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddHold;

        public AddHoldCommandResult(DataOperationResult<Hold> AddHold)
        {
            OperationResult = AddHold;
        }
    }

    /// <summary>Result of GetHold.</summary>
    [Serializable]
    [KnownType(typeof(GetHoldCommandResult))]
    public class GetHoldCommandResult : ICommandResult
    {
        public DataOperationResult<Hold[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetHold;

        public GetHoldCommandResult(DataOperationResult<Hold[]> GetHold)
        {
            OperationResult = GetHold;
        }
    }

    /// <summary>Result of SetHoldByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetHoldByObjectCommandResult))]
    public class SetHoldByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetHoldByObject;

        public SetHoldByObjectCommandResult(DataOperationResult<bool> SetHoldByObject)
        {
            OperationResult = SetHoldByObject;
        }
    }

    /// <summary>Result of SetHoldById.</summary>
    [Serializable]
    [KnownType(typeof(SetHoldByIdCommandResult))]
    public class SetHoldByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetHoldById;

        public SetHoldByIdCommandResult(DataOperationResult<bool> SetHoldById)
        {
            OperationResult = SetHoldById;
        }
    }

    /// <summary>Result of RemoveHoldByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveHoldByObjectCommandResult))]
    public class RemoveHoldByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveHoldByObject;

        public RemoveHoldByObjectCommandResult(DataOperationResult<bool> RemoveHoldByObject)
        {
            OperationResult = RemoveHoldByObject;
        }
    }

    /// <summary>Result of RemoveHoldById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveHoldByIdCommandResult))]
    public class RemoveHoldByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveHoldById;

        public RemoveHoldByIdCommandResult(DataOperationResult<bool> RemoveHoldById)
        {
            OperationResult = RemoveHoldById;
        }
    }

    /// <summary>Result of ReleaseHoldById.</summary>
    [Serializable]
    [KnownType(typeof(ReleaseHoldByIdCommandResult))]
    public class ReleaseHoldByIdCommandResult : ICommandResult
    {
        public DataOperationResult<Batch> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.ReleaseHoldById;

        public ReleaseHoldByIdCommandResult(DataOperationResult<Batch> ReleaseHoldById)
        {
            OperationResult = ReleaseHoldById;
        }
    }

    /// <summary>Result of ReleaseHoldByObject.</summary>
    [Serializable]
    [KnownType(typeof(ReleaseHoldByObjectCommandResult))]
    public class ReleaseHoldByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<Batch> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.ReleaseHoldByObject;

        public ReleaseHoldByObjectCommandResult(DataOperationResult<Batch> ReleaseHoldByObject)
        {
            OperationResult = ReleaseHoldByObject;
        }
    }

    /// <summary>Result of SetWorkItem.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkItemCommandResult))]
    public class SetWorkItemCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkItem;

        public SetWorkItemCommandResult(DataOperationResult<bool> SetWorkItem)
        {
            OperationResult = SetWorkItem;
        }
    }

    /// <summary>Result of SetWorkQueue.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkQueueCommandResult))]
    public class SetWorkQueueCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkQueue;

        public SetWorkQueueCommandResult(DataOperationResult<bool> SetWorkQueue)
        {
            OperationResult = SetWorkQueue;
        }
    }

    /// <summary>Result of DeleteWorkQueue.</summary>
    [Serializable]
    [KnownType(typeof(DeleteWorkQueueCommandResult))]
    public class DeleteWorkQueueCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.DeleteWorkQueue;

        public DeleteWorkQueueCommandResult(OperationResult DeleteWorkQueue)
        {
            OperationResult = DeleteWorkQueue;
        }
    }
}

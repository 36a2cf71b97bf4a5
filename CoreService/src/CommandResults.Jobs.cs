namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;
    using CoreServiceTypes.Common;

    /// <summary>Result of RemoveScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveScheduledJobByIdCommandResult))]
    public class RemoveScheduledJobByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveScheduledJobById;

        public RemoveScheduledJobByIdCommandResult(DataOperationResult<bool> RemoveScheduledJobById)
        {
            OperationResult = RemoveScheduledJobById;
        }
    }

    /// <summary>Result of AddJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleIntervalByObjectCommandResult))]
    public class AddJobScheduleIntervalByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleInterval> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleIntervalByObject;

        public AddJobScheduleIntervalByObjectCommandResult(DataOperationResult<JobScheduleInterval> AddJobScheduleIntervalByObject)
        {
            OperationResult = AddJobScheduleIntervalByObject;
        }
    }

    /// <summary>Result of AddJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleIntervalByIdCommandResult))]
    public class AddJobScheduleIntervalByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleInterval> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleIntervalById;

        public AddJobScheduleIntervalByIdCommandResult(DataOperationResult<JobScheduleInterval> AddJobScheduleIntervalById)
        {
            OperationResult = AddJobScheduleIntervalById;
        }
    }

    /// <summary>Result of GetJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleIntervalByObjectCommandResult))]
    public class GetJobScheduleIntervalByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleInterval[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleIntervalByObject;

        public GetJobScheduleIntervalByObjectCommandResult(DataOperationResult<JobScheduleInterval[]> GetJobScheduleIntervalByObject)
        {
            OperationResult = GetJobScheduleIntervalByObject;
        }
    }

    /// <summary>Result of GetJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleIntervalByIdCommandResult))]
    public class GetJobScheduleIntervalByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleInterval[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleIntervalById;

        public GetJobScheduleIntervalByIdCommandResult(DataOperationResult<JobScheduleInterval[]> GetJobScheduleIntervalById)
        {
            OperationResult = GetJobScheduleIntervalById;
        }
    }

    /// <summary>Result of SetJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleIntervalByObjectCommandResult))]
    public class SetJobScheduleIntervalByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleInterval> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleIntervalByObject;

        public SetJobScheduleIntervalByObjectCommandResult(DataOperationResult<JobScheduleInterval> SetJobScheduleIntervalByObject)
        {
            OperationResult = SetJobScheduleIntervalByObject;
        }
    }

    /// <summary>Result of SetJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleIntervalByIdCommandResult))]
    public class SetJobScheduleIntervalByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleInterval> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleIntervalById;

        public SetJobScheduleIntervalByIdCommandResult(DataOperationResult<JobScheduleInterval> SetJobScheduleIntervalById)
        {
            OperationResult = SetJobScheduleIntervalById;
        }
    }

    /// <summary>Result of RemoveJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleIntervalByObjectCommandResult))]
    public class RemoveJobScheduleIntervalByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleIntervalByObject;

        public RemoveJobScheduleIntervalByObjectCommandResult(DataOperationResult<bool> RemoveJobScheduleIntervalByObject)
        {
            OperationResult = RemoveJobScheduleIntervalByObject;
        }
    }

    /// <summary>Result of RemoveJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleIntervalByIdCommandResult))]
    public class RemoveJobScheduleIntervalByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleIntervalById;

        public RemoveJobScheduleIntervalByIdCommandResult(DataOperationResult<bool> RemoveJobScheduleIntervalById)
        {
            OperationResult = RemoveJobScheduleIntervalById;
        }
    }

    /// <summary>Result of AddJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleMonthlyByObjectCommandResult))]
    public class AddJobScheduleMonthlyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleMonthly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleMonthlyByObject;

        public AddJobScheduleMonthlyByObjectCommandResult(DataOperationResult<JobScheduleMonthly> AddJobScheduleMonthlyByObject)
        {
            OperationResult = AddJobScheduleMonthlyByObject;
        }
    }

    /// <summary>Result of AddJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleMonthlyByIdCommandResult))]
    public class AddJobScheduleMonthlyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleMonthly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleMonthlyById;

        public AddJobScheduleMonthlyByIdCommandResult(DataOperationResult<JobScheduleMonthly> AddJobScheduleMonthlyById)
        {
            OperationResult = AddJobScheduleMonthlyById;
        }
    }

    /// <summary>Result of GetJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleMonthlyByObjectCommandResult))]
    public class GetJobScheduleMonthlyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleMonthly[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleMonthlyByObject;

        public GetJobScheduleMonthlyByObjectCommandResult(DataOperationResult<JobScheduleMonthly[]> GetJobScheduleMonthlyByObject)
        {
            OperationResult = GetJobScheduleMonthlyByObject;
        }
    }

    /// <summary>Result of GetJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleMonthlyByIdCommandResult))]
    public class GetJobScheduleMonthlyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleMonthly[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleMonthlyById;

        public GetJobScheduleMonthlyByIdCommandResult(DataOperationResult<JobScheduleMonthly[]> GetJobScheduleMonthlyById)
        {
            OperationResult = GetJobScheduleMonthlyById;
        }
    }

    /// <summary>Result of SetJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleMonthlyByObjectCommandResult))]
    public class SetJobScheduleMonthlyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleMonthly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleMonthlyByObject;

        public SetJobScheduleMonthlyByObjectCommandResult(DataOperationResult<JobScheduleMonthly> SetJobScheduleMonthlyByObject)
        {
            OperationResult = SetJobScheduleMonthlyByObject;
        }
    }

    /// <summary>Result of SetJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleMonthlyByIdCommandResult))]
    public class SetJobScheduleMonthlyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleMonthly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleMonthlyById;

        public SetJobScheduleMonthlyByIdCommandResult(DataOperationResult<JobScheduleMonthly> SetJobScheduleMonthlyById)
        {
            OperationResult = SetJobScheduleMonthlyById;
        }
    }

    /// <summary>Result of RemoveJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleMonthlyByObjectCommandResult))]
    public class RemoveJobScheduleMonthlyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleMonthlyByObject;

        public RemoveJobScheduleMonthlyByObjectCommandResult(DataOperationResult<bool> RemoveJobScheduleMonthlyByObject)
        {
            OperationResult = RemoveJobScheduleMonthlyByObject;
        }
    }

    /// <summary>Result of RemoveJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleMonthlyByIdCommandResult))]
    public class RemoveJobScheduleMonthlyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleMonthlyById;

        public RemoveJobScheduleMonthlyByIdCommandResult(DataOperationResult<bool> RemoveJobScheduleMonthlyById)
        {
            OperationResult = RemoveJobScheduleMonthlyById;
        }
    }

    /// <summary>Result of AddJobScheduleWeeklyByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleWeeklyByObjectCommandResult))]
    public class AddJobScheduleWeeklyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleWeekly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleWeeklyByObject;

        public AddJobScheduleWeeklyByObjectCommandResult(DataOperationResult<JobScheduleWeekly> AddJobScheduleWeeklyByObject)
        {
            OperationResult = AddJobScheduleWeeklyByObject;
        }
    }

    /// <summary>Result of AddJobScheduleWeeklyById.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleWeeklyByIdCommandResult))]
    public class AddJobScheduleWeeklyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleWeekly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleWeeklyById;

        public AddJobScheduleWeeklyByIdCommandResult(DataOperationResult<JobScheduleWeekly> AddJobScheduleWeeklyById)
        {
            OperationResult = AddJobScheduleWeeklyById;
        }
    }

    /// <summary>Result of GetJobScheduleWeeklyByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleWeeklyByObjectCommandResult))]
    public class GetJobScheduleWeeklyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleWeekly[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleWeeklyByObject;

        public GetJobScheduleWeeklyByObjectCommandResult(DataOperationResult<JobScheduleWeekly[]> GetJobScheduleWeeklyByObject)
        {
            OperationResult = GetJobScheduleWeeklyByObject;
        }
    }

    /// <summary>Result of GetJobScheduleWeeklyById.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleWeeklyByIdCommandResult))]
    public class GetJobScheduleWeeklyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleWeekly[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleWeeklyById;

        public GetJobScheduleWeeklyByIdCommandResult(DataOperationResult<JobScheduleWeekly[]> GetJobScheduleWeeklyById)
        {
            OperationResult = GetJobScheduleWeeklyById;
        }
    }

    /// <summary>Result of SetJobScheduleWeeklyByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleWeeklyByObjectCommandResult))]
    public class SetJobScheduleWeeklyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleWeekly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleWeeklyByObject;

        public SetJobScheduleWeeklyByObjectCommandResult(DataOperationResult<JobScheduleWeekly> SetJobScheduleWeeklyByObject)
        {
            OperationResult = SetJobScheduleWeeklyByObject;
        }
    }

    /// <summary>Result of SetJobScheduleWeeklyById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleWeeklyByIdCommandResult))]
    public class SetJobScheduleWeeklyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleWeekly> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleWeeklyById;

        public SetJobScheduleWeeklyByIdCommandResult(DataOperationResult<JobScheduleWeekly> SetJobScheduleWeeklyById)
        {
            OperationResult = SetJobScheduleWeeklyById;
        }
    }

    /// <summary>Result of RemoveJobScheduleWeeklyByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleWeeklyByObjectCommandResult))]
    public class RemoveJobScheduleWeeklyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleWeeklyByObject;

        public RemoveJobScheduleWeeklyByObjectCommandResult(DataOperationResult<bool> RemoveJobScheduleWeeklyByObject)
        {
            OperationResult = RemoveJobScheduleWeeklyByObject;
        }
    }

    /// <summary>Result of RemoveJobScheduleWeeklyById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleWeeklyByIdCommandResult))]
    public class RemoveJobScheduleWeeklyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleWeeklyById;

        public RemoveJobScheduleWeeklyByIdCommandResult(DataOperationResult<bool> RemoveJobScheduleWeeklyById)
        {
            OperationResult = RemoveJobScheduleWeeklyById;
        }
    }

    /// <summary>Result of AddJobSchedule.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleCommandResult))]
    public class AddJobScheduleCommandResult : ICommandResult
    {
        public DataOperationResult<JobSchedule> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobSchedule;

        public AddJobScheduleCommandResult(DataOperationResult<JobSchedule> AddJobSchedule)
        {
            OperationResult = AddJobSchedule;
        }
    }

    /// <summary>Result of GetJobSchedule.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleCommandResult))]
    public class GetJobScheduleCommandResult : ICommandResult
    {
        public DataOperationResult<JobSchedule[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobSchedule;

        public GetJobScheduleCommandResult(DataOperationResult<JobSchedule[]> GetJobSchedule)
        {
            OperationResult = GetJobSchedule;
        }
    }

    /// <summary>Result of RemoveJobScheduleById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleByIdCommandResult))]
    public class RemoveJobScheduleByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleById;

        public RemoveJobScheduleByIdCommandResult(DataOperationResult<bool> RemoveJobScheduleById)
        {
            OperationResult = RemoveJobScheduleById;
        }
    }

    /// <summary>Result of AddJobScheduleDailyByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleDailyByObjectCommandResult))]
    public class AddJobScheduleDailyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleDaily> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleDailyByObject;

        public AddJobScheduleDailyByObjectCommandResult(DataOperationResult<JobScheduleDaily> AddJobScheduleDailyByObject)
        {
            OperationResult = AddJobScheduleDailyByObject;
        }
    }

    /// <summary>Result of AddJobScheduleDailyById.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleDailyByIdCommandResult))]
    public class AddJobScheduleDailyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleDaily> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleDailyById;

        public AddJobScheduleDailyByIdCommandResult(DataOperationResult<JobScheduleDaily> AddJobScheduleDailyById)
        {
            OperationResult = AddJobScheduleDailyById;
        }
    }

    /// <summary>Result of GetJobScheduleDailyByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleDailyByObjectCommandResult))]
    public class GetJobScheduleDailyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleDaily[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleDailyByObject;

        public GetJobScheduleDailyByObjectCommandResult(DataOperationResult<JobScheduleDaily[]> GetJobScheduleDailyByObject)
        {
            OperationResult = GetJobScheduleDailyByObject;
        }
    }

    /// <summary>Result of GetJobScheduleDailyById.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleDailyByIdCommandResult))]
    public class GetJobScheduleDailyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleDaily[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleDailyById;

        public GetJobScheduleDailyByIdCommandResult(DataOperationResult<JobScheduleDaily[]> GetJobScheduleDailyById)
        {
            OperationResult = GetJobScheduleDailyById;
        }
    }

    /// <summary>Result of SetJobScheduleDailyByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleDailyByObjectCommandResult))]
    public class SetJobScheduleDailyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleDaily> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleDailyByObject;

        public SetJobScheduleDailyByObjectCommandResult(DataOperationResult<JobScheduleDaily> SetJobScheduleDailyByObject)
        {
            OperationResult = SetJobScheduleDailyByObject;
        }
    }

    /// <summary>Result of SetJobScheduleDailyById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleDailyByIdCommandResult))]
    public class SetJobScheduleDailyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobScheduleDaily> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleDailyById;

        public SetJobScheduleDailyByIdCommandResult(DataOperationResult<JobScheduleDaily> SetJobScheduleDailyById)
        {
            OperationResult = SetJobScheduleDailyById;
        }
    }

    /// <summary>Result of RemoveJobScheduleDailyByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleDailyByObjectCommandResult))]
    public class RemoveJobScheduleDailyByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleDailyByObject;

        public RemoveJobScheduleDailyByObjectCommandResult(DataOperationResult<bool> RemoveJobScheduleDailyByObject)
        {
            OperationResult = RemoveJobScheduleDailyByObject;
        }
    }

    /// <summary>Result of RemoveJobScheduleDailyById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleDailyByIdCommandResult))]
    public class RemoveJobScheduleDailyByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleDailyById;

        public RemoveJobScheduleDailyByIdCommandResult(DataOperationResult<bool> RemoveJobScheduleDailyById)
        {
            OperationResult = RemoveJobScheduleDailyById;
        }
    }

    /// <summary>Result of SetJobScheduleByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleByObjectCommandResult))]
    public class SetJobScheduleByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<JobSchedule> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleByObject;

        public SetJobScheduleByObjectCommandResult(DataOperationResult<JobSchedule> SetJobScheduleByObject)
        {
            OperationResult = SetJobScheduleByObject;
        }
    }

    /// <summary>Result of SetJobScheduleById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleByIdCommandResult))]
    public class SetJobScheduleByIdCommandResult : ICommandResult
    {
        public DataOperationResult<JobSchedule> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleById;

        public SetJobScheduleByIdCommandResult(DataOperationResult<JobSchedule> SetJobScheduleById)
        {
            OperationResult = SetJobScheduleById;
        }
    }

    /// <summary>Result of RemoveJobScheduleByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleByObjectCommandResult))]
    public class RemoveJobScheduleByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleByObject;

        public RemoveJobScheduleByObjectCommandResult(DataOperationResult<bool> RemoveJobScheduleByObject)
        {
            OperationResult = RemoveJobScheduleByObject;
        }
    }

    /// <summary>Result of AddJobScriptSerializedParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScriptSerializedParameterCommandResult))]
    public class AddJobScriptSerializedParameterCommandResult : ICommandResult
    {
        public DataOperationResult<JobScript> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScriptSerializedParameter;

        public AddJobScriptSerializedParameterCommandResult(DataOperationResult<JobScript> AddJobScriptSerializedParameter)
        {
            OperationResult = AddJobScriptSerializedParameter;
        }
    }

    /// <summary>Result of AddJobScriptParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScriptParameterCommandResult))]
    public class AddJobScriptParameterCommandResult : ICommandResult
    {
        public DataOperationResult<JobScript> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScriptParameter;

        public AddJobScriptParameterCommandResult(DataOperationResult<JobScript> AddJobScriptParameter)
        {
            OperationResult = AddJobScriptParameter;
        }
    }

    /// <summary>Result of GetJobScript.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScriptCommandResult))]
    public class GetJobScriptCommandResult : ICommandResult
    {
        public DataOperationResult<JobScript[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScript;

        public GetJobScriptCommandResult(DataOperationResult<JobScript[]> GetJobScript)
        {
            OperationResult = GetJobScript;
        }
    }

    /// <summary>Result of SetJobScriptByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptByObjectCommandResult))]
    public class SetJobScriptByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptByObject;

        public SetJobScriptByObjectCommandResult(DataOperationResult<bool> SetJobScriptByObject)
        {
            OperationResult = SetJobScriptByObject;
        }
    }

    /// <summary>Result of SetJobScriptById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptByIdCommandResult))]
    public class SetJobScriptByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptById;

        public SetJobScriptByIdCommandResult(DataOperationResult<bool> SetJobScriptById)
        {
            OperationResult = SetJobScriptById;
        }
    }

    /// <summary>Result of SetJobScriptParameter.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptParameterCommandResult))]
    public class SetJobScriptParameterCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptParameter;

        public SetJobScriptParameterCommandResult(DataOperationResult<bool> SetJobScriptParameter)
        {
            OperationResult = SetJobScriptParameter;
        }
    }

    /// <summary>Result of SetJobScriptSerializedParameter.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptSerializedParameterCommandResult))]
    public class SetJobScriptSerializedParameterCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptSerializedParameter;

        public SetJobScriptSerializedParameterCommandResult(DataOperationResult<bool> SetJobScriptSerializedParameter)
        {
            OperationResult = SetJobScriptSerializedParameter;
        }
    }

    /// <summary>Result of RemoveJobScriptByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScriptByObjectCommandResult))]
    public class RemoveJobScriptByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScriptByObject;

        public RemoveJobScriptByObjectCommandResult(DataOperationResult<bool> RemoveJobScriptByObject)
        {
            OperationResult = RemoveJobScriptByObject;
        }
    }

    /// <summary>Result of RemoveJobScriptById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScriptByIdCommandResult))]
    public class RemoveJobScriptByIdCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScriptById;

        public RemoveJobScriptByIdCommandResult(DataOperationResult<bool> RemoveJobScriptById)
        {
            OperationResult = RemoveJobScriptById;
        }
    }

    /// <summary>Result of AddScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddScheduledJobByObjectCommandResult))]
    public class AddScheduledJobByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ScheduledJob> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddScheduledJobByObject;

        public AddScheduledJobByObjectCommandResult(DataOperationResult<ScheduledJob> AddScheduledJobByObject)
        {
            OperationResult = AddScheduledJobByObject;
        }
    }

    /// <summary>Result of AddScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(AddScheduledJobByIdCommandResult))]
    public class AddScheduledJobByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ScheduledJob> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddScheduledJobById;

        public AddScheduledJobByIdCommandResult(DataOperationResult<ScheduledJob> AddScheduledJobById)
        {
            OperationResult = AddScheduledJobById;
        }
    }

    /// <summary>Result of GetScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetScheduledJobByObjectCommandResult))]
    public class GetScheduledJobByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ScheduledJob[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetScheduledJobByObject;

        public GetScheduledJobByObjectCommandResult(DataOperationResult<ScheduledJob[]> GetScheduledJobByObject)
        {
            OperationResult = GetScheduledJobByObject;
        }
    }

    /// <summary>Result of GetScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(GetScheduledJobByIdCommandResult))]
    public class GetScheduledJobByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ScheduledJob[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetScheduledJobById;

        public GetScheduledJobByIdCommandResult(DataOperationResult<ScheduledJob[]> GetScheduledJobById)
        {
            OperationResult = GetScheduledJobById;
        }
    }

    /// <summary>Result of SetScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetScheduledJobByObjectCommandResult))]
    public class SetScheduledJobByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<ScheduledJob> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetScheduledJobByObject;

        public SetScheduledJobByObjectCommandResult(DataOperationResult<ScheduledJob> SetScheduledJobByObject)
        {
            OperationResult = SetScheduledJobByObject;
        }
    }

    /// <summary>Result of SetScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(SetScheduledJobByIdCommandResult))]
    public class SetScheduledJobByIdCommandResult : ICommandResult
    {
        public DataOperationResult<ScheduledJob> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetScheduledJobById;

        public SetScheduledJobByIdCommandResult(DataOperationResult<ScheduledJob> SetScheduledJobById)
        {
            OperationResult = SetScheduledJobById;
        }
    }

    /// <summary>Result of RemoveScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveScheduledJobByObjectCommandResult))]
    public class RemoveScheduledJobByObjectCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveScheduledJobByObject;

        public RemoveScheduledJobByObjectCommandResult(DataOperationResult<bool> RemoveScheduledJobByObject)
        {
            OperationResult = RemoveScheduledJobByObject;
        }
    }
}

namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Configuration;
    using Capture.Core.Data.Api.Jobs;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.Jobs;
    using Capture.Core.Data.Contracts.WorkItems;
    using CoreServiceTypes;

    /// <summary>Request for RemoveScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveScheduledJobByIdCommandRequest))]
    public class RemoveScheduledJobByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveScheduledJobById;
        public Guid? ScheduledJobId;

        public RemoveScheduledJobByIdCommandRequest(Guid? scheduledJobId)
        {
            this.ScheduledJobId = scheduledJobId;
        }
    }

    /// <summary>Request for AddJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleIntervalByObjectCommandRequest))]
    public class AddJobScheduleIntervalByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleIntervalByObject;
        public JobSchedule JobSchedule;
        public TimeSpan Interval;
        public Guid? SpecifiedId;

        public AddJobScheduleIntervalByObjectCommandRequest(JobSchedule jobSchedule, TimeSpan interval, Guid? specifiedId)
        {
            this.JobSchedule = jobSchedule;
            this.Interval = interval;
            this.SpecifiedId = specifiedId;
        }
    }

    /// <summary>Request for AddJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleIntervalByIdCommandRequest))]
    public class AddJobScheduleIntervalByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleIntervalById;
        public Guid? JobScheduleId;
        public TimeSpan Interval;
        public Guid? SpecifiedId;

        public AddJobScheduleIntervalByIdCommandRequest(Guid? jobScheduleId, TimeSpan interval, Guid? specifiedId)
        {
            this.JobScheduleId = jobScheduleId;
            this.Interval = interval;
            this.SpecifiedId = specifiedId;
        }
    }

    /// <summary>Request for GetJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleIntervalByObjectCommandRequest))]
    public class GetJobScheduleIntervalByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleIntervalByObject;
        public JobSchedule JobSchedule;

        public GetJobScheduleIntervalByObjectCommandRequest(JobSchedule jobSchedule)
        {
            this.JobSchedule = jobSchedule;
        }
    }

    /// <summary>Request for GetJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleIntervalByIdCommandRequest))]
    public class GetJobScheduleIntervalByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleIntervalById;
        public Guid? JobScheduleId;

        public GetJobScheduleIntervalByIdCommandRequest(Guid? jobScheduleId)
        {
            this.JobScheduleId = jobScheduleId;
        }
    }

    /// <summary>Request for SetJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleIntervalByObjectCommandRequest))]
    public class SetJobScheduleIntervalByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleIntervalByObject;
        public JobScheduleInterval JobScheduleInterval;

        public SetJobScheduleIntervalByObjectCommandRequest(JobScheduleInterval jobScheduleInterval)
        {
            this.JobScheduleInterval = jobScheduleInterval;
        }
    }

    /// <summary>Request for SetJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleIntervalByIdCommandRequest))]
    public class SetJobScheduleIntervalByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleIntervalById;
        public Guid? Id;
        public TimeSpan? Interval;

        public SetJobScheduleIntervalByIdCommandRequest(Guid? id, TimeSpan? interval)
        {
            this.Id = id;
            this.Interval = interval;
        }
    }

    /// <summary>Request for RemoveJobScheduleIntervalByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleIntervalByObjectCommandRequest))]
    public class RemoveJobScheduleIntervalByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleIntervalByObject;
        public JobScheduleInterval JobScheduleInterval;
        public bool Permanent;

        public RemoveJobScheduleIntervalByObjectCommandRequest(JobScheduleInterval jobScheduleInterval, bool permanent)
        {
            this.JobScheduleInterval = jobScheduleInterval;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for RemoveJobScheduleIntervalById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleIntervalByIdCommandRequest))]
    public class RemoveJobScheduleIntervalByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleIntervalById;
        public Guid? Id;
        public bool Permanent;

        public RemoveJobScheduleIntervalByIdCommandRequest(Guid? id, bool permanent)
        {
            this.Id = id;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for AddJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleMonthlyByObjectCommandRequest))]
    public class AddJobScheduleMonthlyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleMonthlyByObject;
        public JobSchedule JobSchedule;
        public int Day;
        public bool LastDay;
        public Guid? SpecifiedId;

        public AddJobScheduleMonthlyByObjectCommandRequest(JobSchedule jobSchedule, int day, bool lastDay, Guid? specifiedId)
        {
            this.JobSchedule = jobSchedule;
            this.Day = day;
            this.LastDay = lastDay;
            this.SpecifiedId = specifiedId;
        }
    }

    /// <summary>Request for AddJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleMonthlyByIdCommandRequest))]
    public class AddJobScheduleMonthlyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleMonthlyById;
        public Guid? JobScheduleId;
        public int Day;
        public bool LastDay;
        public Guid? SpecifiedId;

        public AddJobScheduleMonthlyByIdCommandRequest(Guid? jobScheduleId, int day, bool lastDay, Guid? specifiedId)
        {
            this.JobScheduleId = jobScheduleId;
            this.Day = day;
            this.LastDay = lastDay;
            this.SpecifiedId = specifiedId;
        }
    }

    /// <summary>Request for GetJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleMonthlyByObjectCommandRequest))]
    public class GetJobScheduleMonthlyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleMonthlyByObject;
        public JobSchedule JobSchedule;

        public GetJobScheduleMonthlyByObjectCommandRequest(JobSchedule jobSchedule)
        {
            this.JobSchedule = jobSchedule;
        }
    }

    /// <summary>Request for GetJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleMonthlyByIdCommandRequest))]
    public class GetJobScheduleMonthlyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleMonthlyById;
        public Guid? JobScheduleId;

        public GetJobScheduleMonthlyByIdCommandRequest(Guid? jobScheduleId)
        {
            this.JobScheduleId = jobScheduleId;
        }
    }

    /// <summary>Request for SetJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleMonthlyByObjectCommandRequest))]
    public class SetJobScheduleMonthlyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleMonthlyByObject;
        public JobScheduleMonthly JobScheduleMonthly;

        public SetJobScheduleMonthlyByObjectCommandRequest(JobScheduleMonthly jobScheduleMonthly)
        {
            this.JobScheduleMonthly = jobScheduleMonthly;
        }
    }

    /// <summary>Request for SetJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleMonthlyByIdCommandRequest))]
    public class SetJobScheduleMonthlyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleMonthlyById;
        public Guid? Id;
        public int? Day;
        public bool? LastDay;

        public SetJobScheduleMonthlyByIdCommandRequest(Guid? id, int? day, bool? lastDay)
        {
            this.Id = id;
            this.Day = day;
            this.LastDay = lastDay;
        }
    }

    /// <summary>Request for RemoveJobScheduleMonthlyByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleMonthlyByObjectCommandRequest))]
    public class RemoveJobScheduleMonthlyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleMonthlyByObject;
        public JobScheduleMonthly JobScheduleMonthly;
        public bool Permanent;

        public RemoveJobScheduleMonthlyByObjectCommandRequest(JobScheduleMonthly jobScheduleMonthly, bool permanent)
        {
            this.JobScheduleMonthly = jobScheduleMonthly;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for RemoveJobScheduleMonthlyById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleMonthlyByIdCommandRequest))]
    public class RemoveJobScheduleMonthlyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleMonthlyById;
        public Guid? Id;
        public bool Permanent;

        public RemoveJobScheduleMonthlyByIdCommandRequest(Guid? id, bool permanent)
        {
            this.Id = id;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for AddJobScheduleWeeklyByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleWeeklyByObjectCommandRequest))]
    public class AddJobScheduleWeeklyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleWeeklyByObject;
        public JobSchedule JobSchedule;
        public Day DayOfWeek;
        public Guid? SpecifiedId;

        public AddJobScheduleWeeklyByObjectCommandRequest(JobSchedule jobSchedule, Day dayOfWeek, Guid? specifiedId)
        {
            this.JobSchedule = jobSchedule;
            this.DayOfWeek = dayOfWeek;
            this.SpecifiedId = specifiedId;
        }
    }

    /// <summary>Request for AddJobScheduleWeeklyById.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScheduleWeeklyByIdCommandRequest))]
    public class AddJobScheduleWeeklyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleWeeklyById;
        public Guid? JobScheduleId;
        public Day DayOfWeek;
        public Guid? SpecifiedId;

        public AddJobScheduleWeeklyByIdCommandRequest(Guid? jobScheduleId, Day dayOfWeek, Guid? specifiedId)
        {
            this.JobScheduleId = jobScheduleId;
            this.DayOfWeek = dayOfWeek;
            this.SpecifiedId = specifiedId;
        }
    }

    /// <summary>Request for RemoveJobScheduleById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleByIdCommandRequest))]
    public class RemoveJobScheduleByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleById;
        public Guid? JobScheduleId;
        public bool Permanent;

        public RemoveJobScheduleByIdCommandRequest(Guid? jobScheduleId, bool permanent)
        {
            this.JobScheduleId = jobScheduleId;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for RemoveJobScheduleByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleByObjectCommandRequest))]
    public class RemoveJobScheduleByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleByObject;
        public JobSchedule JobSchedule;
        public bool Permanent;

        public RemoveJobScheduleByObjectCommandRequest(JobSchedule jobSchedule, bool permanent)
        {
            this.JobSchedule = jobSchedule;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for AddJobScriptSerializedParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScriptSerializedParameterCommandRequest))]
    public class AddJobScriptSerializedParameterCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScriptSerializedParameter;
        public string Name;
        public string ScriptBlock;
        public string DisplayName;
        public JobType JobType;
        public JobScope JobScope;
        public string ParameterDefinition;
        public bool IsChildScript;

        public AddJobScriptSerializedParameterCommandRequest(string name, string scriptBlock, string displayName, JobType jobType, JobScope jobScope, string parameterDefinition, bool isChildScript)
        {
            this.Name = name;
            this.ScriptBlock = scriptBlock;
            this.DisplayName = displayName;
            this.JobType = jobType;
            this.JobScope = jobScope;
            this.ParameterDefinition = parameterDefinition;
            this.IsChildScript = isChildScript;
        }
    }

    /// <summary>Request for AddJobScriptParameter.</summary>
    [Serializable]
    [KnownType(typeof(AddJobScriptParameterCommandRequest))]
    public class AddJobScriptParameterCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScriptParameter;
        public string Name;
        public string ScriptBlock;
        public string DisplayName;
        public JobType JobType;
        public JobScope JobScope;
        public List<ParameterBase> ParameterList;
        public bool IsChildScript;

        public AddJobScriptParameterCommandRequest(string name, string scriptBlock, string displayName, JobType jobType, JobScope jobScope, List<ParameterBase> parameterList, bool isChildScript)
        {
            this.Name = name;
            this.ScriptBlock = scriptBlock;
            this.DisplayName = displayName;
            this.JobType = jobType;
            this.JobScope = jobScope;
            this.ParameterList = parameterList;
            this.IsChildScript = isChildScript;
        }
    }

    /// <summary>Request for GetJobScript.</summary>
    [Serializable]
    [KnownType(typeof(GetJobScriptCommandRequest))]
    public class GetJobScriptCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScript;
        public Guid? Id;
        public string Name;
        public bool? IncludeDeleted;
        public JobType? JobType;

        public GetJobScriptCommandRequest(Guid? id, string name, bool? includeDeleted, JobType? jobType)
        {
            this.Id = id;
            this.Name = name;
            this.IncludeDeleted = includeDeleted;
            this.JobType = jobType;
        }
    }

    /// <summary>Request for SetJobScriptByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptByObjectCommandRequest))]
    public class SetJobScriptByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptByObject;
        public JobScript JobScript;

        public SetJobScriptByObjectCommandRequest(JobScript jobScript)
        {
            this.JobScript = jobScript;
        }
    }

    /// <summary>Request for SetJobScriptById.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptByIdCommandRequest))]
    public class SetJobScriptByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptById;
        public Guid? Id;
        public string Name;
        public string DisplayName;
        public string ScriptBlock;
        public JobType? JobType;
        public JobScope? JobScope;

        public SetJobScriptByIdCommandRequest(Guid? id, string name, string displayName, string scriptBlock, JobType? jobType, JobScope? jobScope)
        {
            this.Id = id;
            this.Name = name;
            this.DisplayName = displayName;
            this.ScriptBlock = scriptBlock;
            this.JobType = jobType;
            this.JobScope = jobScope;
        }
    }

    /// <summary>Request for SetJobScriptParameter.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptParameterCommandRequest))]
    public class SetJobScriptParameterCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptParameter;
        public List<ParameterBase> ParameterList;

        public SetJobScriptParameterCommandRequest(List<ParameterBase> parameterList)
        {
            this.ParameterList = parameterList;
        }
    }

    /// <summary>Request for SetJobScriptSerializedParameter.</summary>
    [Serializable]
    [KnownType(typeof(SetJobScriptSerializedParameterCommandRequest))]
    public class SetJobScriptSerializedParameterCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScriptSerializedParameter;
    }

    /// <summary>Request for RemoveJobScriptByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScriptByObjectCommandRequest))]
    public class RemoveJobScriptByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScriptByObject;
        public JobScript JobScript;
        public bool Permanent;

        public RemoveJobScriptByObjectCommandRequest(JobScript jobScript, bool permanent)
        {
            this.JobScript = jobScript;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for RemoveJobScriptById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScriptByIdCommandRequest))]
    public class RemoveJobScriptByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScriptById;
        public Guid? Id;
        public bool Permanent;

        public RemoveJobScriptByIdCommandRequest(Guid? id, bool permanent)
        {
            this.Id = id;
            this.Permanent = permanent;
        }
    }

    /// <summary>Request for AddScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(AddScheduledJobByObjectCommandRequest))]
    public class AddScheduledJobByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddScheduledJobByObject;
        public JobScript JobScript;
        public string Name;
        public JobSchedule JobSchedule;
        public string DisplayName;
        public DateTime? NextRuntime;
        public bool? RunNow;
        public ParameterList ParameterList;
        public string Parameters;
        public string Limiter;
        public bool? Enabled;
        public Guid? SpecifiedId;
        public bool? SystemCreated;

        public AddScheduledJobByObjectCommandRequest(JobScript jobScript, string name, JobSchedule jobSchedule, string displayName, DateTime? nextRuntime, bool? runNow, ParameterList parameterList, string parameters, string limiter, bool? enabled, Guid? specifiedId, bool? systemCreated)
        {
            this.JobScript = jobScript;
            this.Name = name;
            this.JobSchedule = jobSchedule;
            this.DisplayName = displayName;
            this.NextRuntime = nextRuntime;
            this.RunNow = runNow;
            this.ParameterList = parameterList;
            this.Parameters = parameters;
            this.Limiter = limiter;
            this.Enabled = enabled;
            this.SpecifiedId = specifiedId;
            this.SystemCreated = systemCreated;
        }
    }

    /// <summary>Request for AddScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(AddScheduledJobByIdCommandRequest))]
    public class AddScheduledJobByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddScheduledJobById;
        public Guid? JobScriptId;
        public Guid? JobScheduleId;
        public string Name;
        public string DisplayName;
        public DateTime? NextRuntime;
        public bool? RunNow;
        public ParameterList ParameterList;
        public string Parameters;
        public string Limiter;
        public bool? Enabled;
        public Guid? SpecifiedId;
        public bool? SystemCreated;

        public AddScheduledJobByIdCommandRequest(Guid? jobScriptId, Guid? jobScheduleId, string name, string displayName, DateTime? nextRuntime, bool? runNow, ParameterList parameterList, string parameters, string limiter, bool? enabled, Guid? specifiedId, bool? systemCreated)
        {
            this.JobScriptId = jobScriptId;
            this.JobScheduleId = jobScheduleId;
            this.Name = name;
            this.DisplayName = displayName;
            this.NextRuntime = nextRuntime;
            this.RunNow = runNow;
            this.ParameterList = parameterList;
            this.Parameters = parameters;
            this.Limiter = limiter;
            this.Enabled = enabled;
            this.SpecifiedId = specifiedId;
            this.SystemCreated = systemCreated;
        }
    }

    /// <summary>Request for GetScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(GetScheduledJobByObjectCommandRequest))]
    public class GetScheduledJobByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetScheduledJobByObject;
        public JobScript JobScript;
        public JobSchedule JobSchedule;
        public Guid? Id;
        public ParameterList ParameterList;
        public string Parameters;
        public JobType? Type;

        public GetScheduledJobByObjectCommandRequest(JobScript jobScript, JobSchedule jobSchedule, Guid? id, ParameterList parameterList, string parameters, JobType? type)
        {
            this.JobScript = jobScript;
            this.JobSchedule = jobSchedule;
            this.Id = id;
            this.ParameterList = parameterList;
            this.Parameters = parameters;
            this.Type = type;
        }
    }

    /// <summary>Request for GetScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(GetScheduledJobByIdCommandRequest))]
    public class GetScheduledJobByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetScheduledJobById;
        public Guid? JobScriptId;
        public Guid? JobScheduleId;
        public Guid? Id;
        public ParameterList ParameterList;
        public string Parameters;
        public JobType? Type;

        public GetScheduledJobByIdCommandRequest(Guid? jobScriptId, Guid? jobScheduleId, Guid? id, ParameterList parameterList, string parameters, JobType? type)
        {
            this.JobScriptId = jobScriptId;
            this.JobScheduleId = jobScheduleId;
            this.Id = id;
            this.ParameterList = parameterList;
            this.Parameters = parameters;
            this.Type = type;
        }
    }

    /// <summary>Request for SetScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetScheduledJobByObjectCommandRequest))]
    public class SetScheduledJobByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetScheduledJobByObject;
        public ScheduledJob ScheduledJob;

        public SetScheduledJobByObjectCommandRequest(ScheduledJob scheduledJob)
        {
            this.ScheduledJob = scheduledJob;
        }
    }

    /// <summary>Request for SetScheduledJobById.</summary>
    [Serializable]
    [KnownType(typeof(SetScheduledJobByIdCommandRequest))]
    public class SetScheduledJobByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetScheduledJobById;
        public Guid? ScheduledJobId;
        public string DisplayName;
        public DateTime? NextRuntime;
        public bool? RunNow;
        public ParameterList ParameterList;
        public string Parameters;
        public string Limiter;
        public ItemStatus? Status;
        public bool? Enabled;
        public string ScriptBlock;
        public Guid? JobScheduleId;
        public bool? SystemCreated;

        public SetScheduledJobByIdCommandRequest(Guid? scheduledJobId, string displayName, DateTime? nextRuntime, bool? runNow, ParameterList parameterList, string parameters, string limiter, ItemStatus? status, bool? enabled, string scriptBlock, Guid? jobScheduleId, bool? systemCreated)
        {
            this.ScheduledJobId = scheduledJobId;
            this.DisplayName = displayName;
            this.NextRuntime = nextRuntime;
            this.RunNow = runNow;
            this.ParameterList = parameterList;
            this.Parameters = parameters;
            this.Limiter = limiter;
            this.Status = status;
            this.Enabled = enabled;
            this.ScriptBlock = scriptBlock;
            this.JobScheduleId = jobScheduleId;
            this.SystemCreated = systemCreated;
        }
    }

    /// <summary>Request for RemoveScheduledJobByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveScheduledJobByObjectCommandRequest))]
    public class RemoveScheduledJobByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveScheduledJobByObject;
        public ScheduledJob ScheduledJob;

        public RemoveScheduledJobByObjectCommandRequest(ScheduledJob scheduledJob)
        {
            this.ScheduledJob = scheduledJob;
        }
    }
}

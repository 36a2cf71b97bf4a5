namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.WorkItems;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.WorkItems;
    using CoreServiceTypes;

    /// <summary>Request for SearchManualQueue.</summary>
    [Serializable]
    [KnownType(typeof(SearchManualQueueCommandRequest))]
    public class SearchManualQueueCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SearchManualQueue;
        public Guid? ItemId;
        public Guid? StepDefinitionId;
        public DateTime? EntryDateFrom;
        public DateTime? EntryDateTo;
        public int? UserId;
        public string DisplayField;
        public Guid? StepId;

        public SearchManualQueueCommandRequest(Guid? itemId, Guid? stepDefinitionId, DateTime? entryDateFrom, DateTime? entryDateTo, int? userId, string displayField, Guid? stepId)
        {
            this.ItemId = itemId;
            this.StepDefinitionId = stepDefinitionId;
            this.EntryDateFrom = entryDateFrom;
            this.EntryDateTo = entryDateTo;
            this.UserId = userId;
            this.DisplayField = displayField;
            this.StepId = stepId;
        }
    }

    /// <summary>Request for AddHold.</summary>
    [Serializable]
    [KnownType(typeof(AddHoldCommandRequest))]
    public class AddHoldCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddHold;
        public Guid? SpecifiedGuid;
        public string Name;
        public string DisplayName;
        public string VerifyHoldScript;
        public string PostHoldScript;
        public TimeSpan? HoldVerifyInterval;

        public AddHoldCommandRequest(Guid? specifiedGuid, string name, string displayName, string verifyHoldScript, string postHoldScript, TimeSpan? holdVerifyInterval)
        {
            this.SpecifiedGuid = specifiedGuid;
            this.Name = name;
            this.DisplayName = displayName;
            this.VerifyHoldScript = verifyHoldScript;
            this.PostHoldScript = postHoldScript;
            this.HoldVerifyInterval = holdVerifyInterval;
        }
    }

    /// <summary>Request for GetHold.</summary>
    [Serializable]
    [KnownType(typeof(GetHoldCommandRequest))]
    public class GetHoldCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetHold;
        public Guid? HoldId;
        public string Name;
        public string DisplayName;

        public GetHoldCommandRequest(Guid? holdId, string name, string displayName)
        {
            this.HoldId = holdId;
            this.Name = name;
            this.DisplayName = displayName;
        }
    }

    /// <summary>Request for SetHoldByObject.</summary>
    [Serializable]
    [KnownType(typeof(SetHoldByObjectCommandRequest))]
    public class SetHoldByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetHoldByObject;
        public Hold Hold;
        public string DisplayName;
        public string VerifyHoldScript;
        public string PostHoldScript;
        public TimeSpan? HoldVerifyInterval;

        public SetHoldByObjectCommandRequest(Hold hold, string displayName, string verifyHoldScript, string postHoldScript, TimeSpan? holdVerifyInterval)
        {
            this.Hold = hold;
            this.DisplayName = displayName;
            this.VerifyHoldScript = verifyHoldScript;
            this.PostHoldScript = postHoldScript;
            this.HoldVerifyInterval = holdVerifyInterval;
        }
    }

    /// <summary>Request for SetHoldById.</summary>
    [Serializable]
    [KnownType(typeof(SetHoldByIdCommandRequest))]
    public class SetHoldByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetHoldById;
        public Guid? HoldId;
        public string DisplayName;
        public string VerifyHoldScript;
        public string PostHoldScript;
        public TimeSpan? HoldVerifyInterval;

        public SetHoldByIdCommandRequest(Guid? holdId, string displayName, string verifyHoldScript, string postHoldScript, TimeSpan? holdVerifyInterval)
        {
            this.HoldId = holdId;
            this.DisplayName = displayName;
            this.VerifyHoldScript = verifyHoldScript;
            this.PostHoldScript = postHoldScript;
            this.HoldVerifyInterval = holdVerifyInterval;
        }
    }

    /// <summary>Request for RemoveHoldByObject.</summary>
    [Serializable]
    [KnownType(typeof(RemoveHoldByObjectCommandRequest))]
    public class RemoveHoldByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveHoldByObject;
        public Hold Hold;

        public RemoveHoldByObjectCommandRequest(Hold hold)
        {
            this.Hold = hold;
        }
    }

    /// <summary>Request for RemoveHoldById.</summary>
    [Serializable]
    [KnownType(typeof(RemoveHoldByIdCommandRequest))]
    public class RemoveHoldByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveHoldById;
        public Guid? HoldId;

        public RemoveHoldByIdCommandRequest(Guid? holdId)
        {
            this.HoldId = holdId;
        }
    }

    /// <summary>Request for ReleaseHoldById.</summary>
    [Serializable]
    [KnownType(typeof(ReleaseHoldByIdCommandRequest))]
    public class ReleaseHoldByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.ReleaseHoldById;
        public Guid? BatchId;
        public bool Error;
        public string ErrorMessage;

        public ReleaseHoldByIdCommandRequest(Guid? batchId, bool error, string errorMessage)
        {
            this.BatchId = batchId;
            this.Error = error;
            this.ErrorMessage = errorMessage;
        }
    }

    /// <summary>Request for ReleaseHoldByObject.</summary>
    [Serializable]
    [KnownType(typeof(ReleaseHoldByObjectCommandRequest))]
    public class ReleaseHoldByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.ReleaseHoldByObject;
        public Batch Batch;
        public bool Error;
        public string ErrorMessage;

        public ReleaseHoldByObjectCommandRequest(Batch batch, bool error, string errorMessage)
        {
            this.Batch = batch;
            this.Error = error;
            this.ErrorMessage = errorMessage;
        }
    }

    /// <summary>Request for SetWorkItem.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkItemCommandRequest))]
    public class SetWorkItemCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkItem;
        public Capture.Core.Data.WorkItems.WorkItem WorkItem;
        public ItemStatus? Status;

        public SetWorkItemCommandRequest(Capture.Core.Data.WorkItems.WorkItem workItem, ItemStatus? status)
        {
            this.WorkItem = workItem;
            this.Status = status;
        }
    }

    /// <summary>Request for SetWorkQueue.</summary>
    [Serializable]
    [KnownType(typeof(SetWorkQueueCommandRequest))]
    public class SetWorkQueueCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetWorkQueue;
        public int? UserIdSet;
        public int? WorkerIdSet;
        public int? CacheDatabaseIdSet;
        public Guid? StepIdSet;
        public Guid? RoleIdSet;
        public DateTime? DueDateSet;
        public ItemStatus? StatusSet;
        public WorkItemType? WorkItemTypeSet;
        public int? CachePathIdSet;
        public Guid? ItemIdSet;
        public bool? StepActiveSet;
        public bool? SuspendedSet;
        public int? UserIdWhere;
        public int? WorkerIdWhere;
        public int? CacheDatabaseIdWhere;
        public Guid? StepIdWhere;
        public Guid? RoleIdWhere;
        public DateTime? DueDateFromWhere;
        public DateTime? DueDateToWhere;
        public ItemStatus? StatusWhere;
        public WorkItemType? WorkItemTypeWhere;
        public int? CachePathIdWhere;
        public Guid? ItemIdWhere;
        public bool? StepActiveWhere;
        public bool? SuspendedWhere;
        public DateTime? WorkerWorkerLockTimeStamp;
        public DateTime? UserLockTimeStamp;
        public DateTime? ScheduledDeletion;
        public Guid? HoldId;
        public HoldStatus? HoldStatus;
        public DateTime? ScheduledHoldVerification;

        public SetWorkQueueCommandRequest(int? userIdSet, int? workerIdSet, int? cacheDatabaseIdSet, Guid? stepIdSet, Guid? roleIdSet, DateTime? dueDateSet, ItemStatus? statusSet, WorkItemType? workItemTypeSet, int? cachePathIdSet, Guid? itemIdSet, bool? stepActiveSet, bool? suspendedSet, int? userIdWhere, int? workerIdWhere, int? cacheDatabaseIdWhere, Guid? stepIdWhere, Guid? roleIdWhere, DateTime? dueDateFromWhere, DateTime? dueDateToWhere, ItemStatus? statusWhere, WorkItemType? workItemTypeWhere, int? cachePathIdWhere, Guid? itemIdWhere, bool? stepActiveWhere, bool? suspendedWhere, DateTime? workerWorkerLockTimeStamp, DateTime? userLockTimeStamp, DateTime? scheduledDeletion, Guid? holdId, HoldStatus? holdStatus, DateTime? scheduledHoldVerification)
        {
            this.UserIdSet = userIdSet;
            this.WorkerIdSet = workerIdSet;
            this.CacheDatabaseIdSet = cacheDatabaseIdSet;
            this.StepIdSet = stepIdSet;
            this.RoleIdSet = roleIdSet;
            this.DueDateSet = dueDateSet;
            this.StatusSet = statusSet;
            this.WorkItemTypeSet = workItemTypeSet;
            this.CachePathIdSet = cachePathIdSet;
            this.ItemIdSet = itemIdSet;
            this.StepActiveSet = stepActiveSet;
            this.SuspendedSet = suspendedSet;
            this.UserIdWhere = userIdWhere;
            this.WorkerIdWhere = workerIdWhere;
            this.CacheDatabaseIdWhere = cacheDatabaseIdWhere;
            this.StepIdWhere = stepIdWhere;
            this.RoleIdWhere = roleIdWhere;
            this.DueDateFromWhere = dueDateFromWhere;
            this.DueDateToWhere = dueDateToWhere;
            this.StatusWhere = statusWhere;
            this.WorkItemTypeWhere = workItemTypeWhere;
            this.CachePathIdWhere = cachePathIdWhere;
            this.ItemIdWhere = itemIdWhere;
            this.StepActiveWhere = stepActiveWhere;
            this.SuspendedWhere = suspendedWhere;
            this.WorkerWorkerLockTimeStamp = workerWorkerLockTimeStamp;
            this.UserLockTimeStamp = userLockTimeStamp;
            this.ScheduledDeletion = scheduledDeletion;
            this.HoldId = holdId;
            this.HoldStatus = holdStatus;
            this.ScheduledHoldVerification = scheduledHoldVerification;
        }
    }

    /// <summary>Request for DeleteWorkQueue.</summary>
    [Serializable]
    [KnownType(typeof(DeleteWorkQueueCommandRequest))]
    public class DeleteWorkQueueCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.DeleteWorkQueue;
        public Guid ItemId;

        public DeleteWorkQueueCommandRequest(Guid itemId)
        {
            this.ItemId = itemId;
        }
    }
}

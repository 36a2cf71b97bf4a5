/*
 * Serializable command message that targets the job schedule with the given JobScheduleId and
 * carries a Name and DisplayName for it. The constructor stores all three unchanged. The interface
 * Command property starts at SetJobScheduleById, which a receiver reads to choose the operation.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(SetJobScheduleByIdCommandRequest))]
    public class SetJobScheduleByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleById;
        public Nullable<Guid> JobScheduleId;
        public string Name;
        public string DisplayName;

        public SetJobScheduleByIdCommandRequest(
            Nullable<Guid> jobScheduleId,
            string name,
            string displayName
            )
        {
            this.JobScheduleId = jobScheduleId;
            this.Name = name;
            this.DisplayName = displayName;
        }
    }
}

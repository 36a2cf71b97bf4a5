/*
 * Serializable command message asking for daily schedule entries, identified by a job schedule id,
 * an entry id, or both. Both ids are nullable and stored without checks. The interface Command
 * property starts at GetJobScheduleDailyById so a handler that holds only the interface can
 * dispatch it.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(GetJobScheduleDailyByIdCommandRequest))]
    public class GetJobScheduleDailyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleDailyById;
        public Nullable<Guid> JobScheduleId;
        public Nullable<Guid> Id;
        public Nullable<bool> IncludeDeleted;

        public GetJobScheduleDailyByIdCommandRequest(
            Nullable<Guid> jobScheduleId, 
            Nullable<Guid> id,
            Nullable<bool> includeDeleted
            )
        {
            this.JobScheduleId = jobScheduleId;
            this.Id = id;
            this.IncludeDeleted = includeDeleted;
        }
    }
}

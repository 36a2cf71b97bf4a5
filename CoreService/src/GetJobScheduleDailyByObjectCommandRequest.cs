/*
 * Serializable command message like the by-id lookup, but it carries the JobSchedule object itself
 * along with an optional entry Id and an IncludeDeleted flag. The constructor copies the three
 * values as given, and the interface Command property starts at GetJobScheduleDailyByObject.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(GetJobScheduleDailyByObjectCommandRequest))]
    public class GetJobScheduleDailyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobScheduleDailyByObject;
        public JobSchedule JobSchedule;
        public Nullable<Guid> Id;
        public Nullable<bool> IncludeDeleted;

        public GetJobScheduleDailyByObjectCommandRequest(
            JobSchedule jobSchedule, 
            Nullable<Guid> id,
            Nullable<bool> includeDeleted
            )
        {
            this.JobSchedule = jobSchedule;
            this.Id = id;
            this.IncludeDeleted = includeDeleted;
        }
    }
}

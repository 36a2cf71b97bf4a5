/*
 * Serializable command message that carries a whole JobSchedule object instead of its id, along
 * with an optional SpecifiedId. The constructor stores both as given. The interface Command
 * property starts at AddJobScheduleDailyByObject so the handler can route it.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(AddJobScheduleDailyByObjectCommandRequest))]
    public class AddJobScheduleDailyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleDailyByObject;
        public JobSchedule JobSchedule;
        public Nullable<Guid> SpecifiedId;

        public AddJobScheduleDailyByObjectCommandRequest(
            JobSchedule jobSchedule,
            Nullable<Guid> specifiedId
            )
        {
            this.JobSchedule = jobSchedule;
            this.SpecifiedId = specifiedId;
        }
    }
}

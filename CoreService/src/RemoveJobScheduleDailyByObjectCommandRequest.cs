/*
 * Serializable command message that removes a daily schedule entry passed as a whole
 * JobScheduleDaily object. Permanent is a required bool, unlike the nullable fields of the other
 * messages. The interface Command property starts at RemoveJobScheduleDailyByObject so the handler
 * can route it.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(RemoveJobScheduleDailyByObjectCommandRequest))]
    public class RemoveJobScheduleDailyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleDailyByObject;
        public JobScheduleDaily JobScheduleDaily;
        public bool Permanent;

        public RemoveJobScheduleDailyByObjectCommandRequest(
            JobScheduleDaily jobScheduleDaily,
            bool permanent
            )
        {
            this.JobScheduleDaily = jobScheduleDaily;
            this.Permanent = permanent;
        }
    }
}

/*
 * Serializable command message carrying a whole JobScheduleDaily object in place of the id and
 * time fields of the by-id form. The constructor stores it as given, and the interface Command
 * property starts at SetJobScheduleDailyByObject.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(SetJobScheduleDailyByObjectCommandRequest))]
    public class SetJobScheduleDailyByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleDailyByObject;
        public JobScheduleDaily JobScheduleDaily;

        public SetJobScheduleDailyByObjectCommandRequest(
            JobScheduleDaily jobScheduleDaily
            )
        {
            this.JobScheduleDaily = jobScheduleDaily;
        }
    }
}

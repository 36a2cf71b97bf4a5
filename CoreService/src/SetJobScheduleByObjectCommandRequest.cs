/*
 * Serializable command message carrying a whole JobSchedule object instead of an id and separate
 * fields. The constructor stores it as given, and the interface Command property starts at
 * SetJobScheduleByObject.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(SetJobScheduleByObjectCommandRequest))]
    public class SetJobScheduleByObjectCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleByObject;
        public JobSchedule JobSchedule;

        public SetJobScheduleByObjectCommandRequest(
            JobSchedule jobSchedule
            )
        {
            this.JobSchedule = jobSchedule;
        }
    }
}

/*
 * Serializable command message for looking up job schedules by Id, Name or DisplayName. It also
 * carries two nullable flags about including deleted or system-created schedules. The constructor
 * stores each argument as given, and the interface Command property starts at GetJobSchedule.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(GetJobScheduleCommandRequest))]
    public class GetJobScheduleCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetJobSchedule;
        public Nullable<Guid> Id;
        public string Name;
        public string DisplayName;
        /// <summary>
        /// Nullable, so leaving these flags null is different from passing false. What null means
        /// is decided by whatever handles the command.
        /// </summary>
        public Nullable<bool> IncludeDeleted;
        public Nullable<bool> IncludeSysCreated;

        public GetJobScheduleCommandRequest(
            Nullable<Guid> id,
            string name,
            string displayName,
            Nullable<bool> includeDeleted,
            Nullable<bool> includeSysCreated
            )
        {
            this.Id = id;
            this.Name = name;
            this.DisplayName = displayName;
            this.IncludeDeleted = includeDeleted;
            this.IncludeSysCreated = includeSysCreated;
        }
    }
}

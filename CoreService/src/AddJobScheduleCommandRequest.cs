/*
 * Serializable command message asking for a new job schedule. The constructor copies each argument
 * into a public field unchanged. The explicitly implemented Command property starts at
 * AddJobSchedule, so a receiver that holds only the ICommandRequest interface can tell which
 * operation the message carries.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(AddJobScheduleCommandRequest))]
    public class AddJobScheduleCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        /// <summary>
        /// Starts as AddJobSchedule, but the setter on the interface property can overwrite it
        /// after construction.
        /// </summary>
        private CommandName _command = CommandName.AddJobSchedule;
        public string Name;
        public string DisplayName;
        public Nullable<Guid> SpecifiedId;
        public string Description;
        public Nullable<bool> SystemCreated;

        public AddJobScheduleCommandRequest(
            string name,
            string displayName,
            Nullable<Guid> specifiedId,
            string description,
            Nullable<bool> systemCreated
            )
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.SpecifiedId = specifiedId;
            this.Description = description;
            this.SystemCreated = systemCreated;
        }
    }
}

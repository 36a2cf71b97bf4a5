/*
 * Serializable command message naming a daily schedule entry to remove by its nullable Id.
 * Permanent is a plain bool, so unlike the id it cannot be left unset. The interface Command
 * property starts at RemoveJobScheduleDailyById.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(RemoveJobScheduleDailyByIdCommandRequest))]
    public class RemoveJobScheduleDailyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveJobScheduleDailyById;
        public Nullable<Guid> Id;
        public bool Permanent;

        public RemoveJobScheduleDailyByIdCommandRequest(
            Nullable<Guid> id,
            bool permanent
            )
        {
            this.Id = id;
            this.Permanent = permanent;
        }
    }
}

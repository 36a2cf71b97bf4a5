/*
 * Serializable command message carrying new times for the daily schedule entry with the given Id.
 * The times come either as StartTime and EndTime TimeSpans or as separate hour, minute and second
 * parts. Unlike the add message it has no JobScheduleId or SpecifiedId, so the entry is identified
 * by Id alone. Every value is nullable and stored without range or consistency checks, and the
 * interface Command property starts at SetJobScheduleDailyById.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(SetJobScheduleDailyByIdCommandRequest))]
    public class SetJobScheduleDailyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetJobScheduleDailyById;
        public Nullable<Guid> Id;
        public Nullable<TimeSpan> StartTime;
        public Nullable<TimeSpan> EndTime;
        /// <summary>
        /// Kept as separate nullable parts, so a caller can send only some of them, and nothing
        /// here rejects out-of-range values.
        /// </summary>
        public Nullable<int> StartHour;
        public Nullable<int> StartMinute;
        public Nullable<int> StartSecond;
        public Nullable<int> EndHour;
        public Nullable<int> EndMinute;
        public Nullable<int> EndSecond;

        public SetJobScheduleDailyByIdCommandRequest(
            Nullable<Guid> id,
            Nullable<TimeSpan> startTime,
            Nullable<TimeSpan> endTime,
            Nullable<int> startHour,
            Nullable<int> startMinute,
            Nullable<int> startSecond,
            Nullable<int> endHour,
            Nullable<int> endMinute,
            Nullable<int> endSecond
            )
        {
            this.Id = id;
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.StartHour = startHour;
            this.StartMinute = startMinute;
            this.StartSecond = startSecond;
            this.EndHour = endHour;
            this.EndMinute = endMinute;
            this.EndSecond = endSecond;
        }
    }
}

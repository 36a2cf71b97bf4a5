/*
 * Serializable command message describing a daily time window to add to the job schedule named by
 * JobScheduleId. The window can be given as StartTime and EndTime TimeSpans or as separate hour,
 * minute and second parts. The constructor stores all of them and does not check that either form
 * is filled in or that the two agree. The interface Command property starts at
 * AddJobScheduleDailyById so the handler can route it.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.Jobs;
    using CoreServiceTypes;

    [Serializable]
    [KnownType(typeof(AddJobScheduleDailyByIdCommandRequest))]
    public class AddJobScheduleDailyByIdCommandRequest : ICommandRequest
    {
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddJobScheduleDailyById;
        public Nullable<Guid> JobScheduleId;
        /// <summary>
        /// Nullable, so a caller can leave this and EndTime unset and supply the hour, minute and
        /// second fields instead, or do the reverse.
        /// </summary>
        public Nullable<TimeSpan> StartTime;
        public Nullable<TimeSpan> EndTime;
        /// <summary>
        /// Kept as separate nullable parts with no range check here, so an hour of 25 or a minute
        /// of -1 passes through this message unchanged.
        /// </summary>
        public Nullable<int> StartHour;
        public Nullable<int> StartMinute;
        public Nullable<int> StartSecond;
        public Nullable<int> EndHour;
        public Nullable<int> EndMinute;
        public Nullable<int> EndSecond;
        public Nullable<Guid> SpecifiedId;

        public AddJobScheduleDailyByIdCommandRequest(
            Nullable<Guid> jobScheduleId,
            Nullable<TimeSpan> startTime,
            Nullable<TimeSpan> endTime,
            Nullable<int> startHour,
            Nullable<int> startMinute,
            Nullable<int> startSecond,
            Nullable<int> endHour,
            Nullable<int> endMinute,
            Nullable<int> endSecond,
            Nullable<Guid> specifiedId
            )
        {
            this.JobScheduleId = jobScheduleId;
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.StartHour = startHour;
            this.StartMinute = startMinute;
            this.StartSecond = startSecond;
            this.EndHour = endHour;
            this.EndMinute = endMinute;
            this.EndSecond = endSecond;
            this.SpecifiedId = specifiedId;
        }
    }
}

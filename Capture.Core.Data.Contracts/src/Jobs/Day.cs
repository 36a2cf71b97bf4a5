/*
 * Byte-backed day selector used by IJobScheduleWeekly; Sunday through Saturday are 0 to 6, the
 * same numbers System.DayOfWeek uses.
 */
using System;
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Jobs
{
    [Serializable]
    public enum Day : byte
    {
        [EnumMember]
        Sunday = 0,
        [EnumMember]
        Monday = 1,
        [EnumMember]
        Tuesday = 2,
        [EnumMember]
        Wednesday = 3,
        [EnumMember]
        Thursday = 4,
        [EnumMember]
        Friday = 5,
        [EnumMember]
        Saturday = 6,
        /// <summary>
        /// Weekend and Weekday take 7 and 8, beyond the single-day values.
        /// </summary>
        [EnumMember]
        Weekend = 7,
        [EnumMember]
        Weekday = 8
    }
}

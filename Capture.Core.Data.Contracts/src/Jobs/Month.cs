/*
 * Data contract byte enum of months with implicit values January = 0 to December = 11, one below
 * System.DateTime.Month, so March is 2 here but 3 there.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Jobs
{
    [DataContract]
    public enum Month : byte
    {
        [EnumMember]
        January,
        [EnumMember]
        February,
        [EnumMember]
        March,
        [EnumMember]
        April,
        [EnumMember]
        May,
        [EnumMember]
        June,
        [EnumMember]
        July,
        [EnumMember]
        August,
        [EnumMember]
        September,
        [EnumMember]
        October,
        [EnumMember]
        November,
        [EnumMember]
        December
    }
}

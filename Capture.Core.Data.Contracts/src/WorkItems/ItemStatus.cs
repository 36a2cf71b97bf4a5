/*
 * Byte-backed statuses with explicit, non-contiguous values: 0 to 3, then 5, 10 to 12, 99, 100 and
 * 255; casting a byte such as 4 gives an unnamed value rather than an error.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.WorkItems
{
    [DataContract]
    public enum ItemStatus : byte
    {
        [EnumMember]
        New = 0,
        [EnumMember]
        Active = 1,
        [EnumMember]
        Paused = 2,
        [EnumMember]
        Stopped = 3,
        [EnumMember]
        Complete = 5,
        [EnumMember]
        Manual = 10,
        [EnumMember]
        Hold = 11,
        [EnumMember]
        Breakout = 12,
        [EnumMember]
        Archive = 99,
        [EnumMember]
        Error = 100,
        [EnumMember]
        Deleted = 255
    }
}

/*
 * Data contract byte enum of job kinds, Import through Health, with implicit values 0 to 4.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Jobs
{
    [DataContract]
    public enum JobType : byte
    {
        [EnumMember]
        Import,
        [EnumMember]
        Maintenance,
        [EnumMember]
        Custom,
        [EnumMember]
        System,
        [EnumMember]
        Health
    }
}

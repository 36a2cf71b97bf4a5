/*
 * Data contract byte enum naming a job's scope; implicit values run 0 to 3.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Jobs
{
    [DataContract]
    public enum JobScope : byte
    {
        [EnumMember]
        Worker,
        [EnumMember]
        Machine,
        [EnumMember]
        Cluster,
        [EnumMember]
        Role
    }
}

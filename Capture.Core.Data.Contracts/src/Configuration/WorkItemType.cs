/*
 * Byte-backed data contract enum of work item kinds with explicit values, so Batch is 0 and Page
 * is 2.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Configuration
{
    [DataContract(IsReference = false)]
    public enum WorkItemType : byte
    {
        [EnumMember]
        Batch = 0,
        [EnumMember]
        Document = 1,
        [EnumMember]
        Page = 2,
        [EnumMember]
        DisplayFrame = 3,
        /// <summary>
        /// Values jump from 3 to 100, so code casting bytes to this type depends on these exact
        /// numbers.
        /// </summary>
        [EnumMember]
        Job = 100,
        [EnumMember]
        Unknown = 255
    }
}

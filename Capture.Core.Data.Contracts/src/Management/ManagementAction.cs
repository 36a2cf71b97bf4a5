/*
 * Data contract enum of the three management write actions: Insert, Update, Delete.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Management
{
    [DataContract]
    public enum ManagementAction
    {
        [EnumMember]
        Insert,
        [EnumMember]
        Update,
        [EnumMember]
        Delete
    }
}

/*
 * ManagementProperty kinds; every SQLIdentity use shown tags an ID property.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Management
{
    [DataContract]
    public enum ManagementPropertyType
    {
        [EnumMember]
        Default,
        [EnumMember]
        SQLIdentity
    }
}

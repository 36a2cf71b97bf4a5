using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Management
{
    [DataContract(IsReference = true)]
    public enum ManagementPropertyType
    {
        [EnumMember]
        Default,
        [EnumMember]
        SQLIdentity
    }
}

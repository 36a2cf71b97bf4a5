/*
 * Hold states with implicit values 0 to 3; work items store it nullable.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.WorkItems
{
    [DataContract]
    public enum HoldStatus
    {
        [EnumMember]
        None,
        [EnumMember]
        VerifyHold,
        [EnumMember]
        CallbackHold,
        [EnumMember]
        PostHold
    }
}

/*
 * Generic base for management objects keyed by IDType: an ID tagged SQLIdentity, object type and
 * table name, whether SQL auto-increments the key, parameters and an IManagementDB.
 */
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Access;

namespace Capture.Core.Data.Contracts.Management
{
    public interface IManagementObject<IDType>
    {
        [DataMember]
        [ManagementProperty(ManagementPropertyType.SQLIdentity)]
        IDType ID { get; set; }

        string ObjectType { get; }
        string TableName { get; }
        bool SqlAutoIncrement { get; }
        ManagementParameter[] Parameters { get; }
        IManagementDB ManagementDb { get; set; }
    }
}

/*
 * Declares the store that writes ManagementObject instances. AlterObject performs an insert,
 * update or delete and returns a value of the object's ID type, which ManagementObject.AddToDB
 * adopts when it is not the default. The underscore members split script building by action, and
 * each receives the IExecutor alongside the object.
 */
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Access {
    public interface IManagementDB {
        string ConnectionString { get; set; }
        IDType AlterObject<IDType>(ManagementObject<IDType> managementObject, ManagementAction action);
        string _buildScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject, ManagementAction action);
        string _buildInsertScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject);
        string _buildUpdateScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject);
        string _buildDeleteScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject);
        string _buildWhereClause(IExecutor executor, ManagementParameter[] managementParameter);
        bool _includeParameter(ManagementAction action, ManagementParameter parameter);
    }
}

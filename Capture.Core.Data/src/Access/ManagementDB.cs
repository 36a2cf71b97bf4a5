namespace Capture.Core.Data.Access
{
    using System;
    using System.Data;
    using System.Linq;
    using Capture.Core.Data.Contracts.Access;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.Management;

    /// <summary>
    /// Writes a configuration object to its table: the table is the object's [ManagementClass], the columns are its
    /// [ManagementProperty] members of the same names, and the SQLIdentity member keys the row.
    /// </summary>
    public class ManagementDB : IManagementDB
    {
        public string ConnectionString { get; set; }

        public ManagementDB(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public ManagementDB(ICluster cluster)
        {
            ConnectionString = cluster.ConnectionString;
        }

        public ManagementDB(IManagementDB managementDb)
        {
            ConnectionString = managementDb.ConnectionString;
        }

        /// <summary>
        /// Inserts, updates or deletes the object's row; an insert into a table with an identity column returns the new id.
        /// </summary>
        public IDType AlterObject<IDType>(ManagementObject<IDType> managementObject, ManagementAction action)
        {
            using (IExecutor executor = new Executor(ConnectionString))
            {
                executor.cmd.CommandText = _buildScript(executor, managementObject, action);
                executor.cmd.CommandType = CommandType.Text;
                if (action == ManagementAction.Insert && managementObject.SqlAutoIncrement)
                {
                    var newId = executor.ExecuteScalar();
                    return newId is IDType ? (IDType)newId : (IDType)Convert.ChangeType(newId, typeof(IDType));
                }
                executor.ExecuteNonQuery();
                return default(IDType);
            }
        }

        public string _buildScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject, ManagementAction action)
        {
            switch (action)
            {
                case ManagementAction.Insert:
                    return _buildInsertScript(executor, mgmtObject);
                case ManagementAction.Update:
                    return _buildUpdateScript(executor, mgmtObject);
                default:
                    return _buildDeleteScript(executor, mgmtObject);
            }
        }

        public string _buildInsertScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject)
        {
            var parameters = mgmtObject.Parameters.Where(p => _includeParameter(ManagementAction.Insert, p)).ToList();
            foreach (var parameter in parameters)
            {
                executor.AddParameter("@" + parameter.Key, parameter.Value ?? DBNull.Value);
            }
            var script = string.Format("INSERT INTO `{0}` ({1}) VALUES ({2})", mgmtObject.TableName,
                string.Join(", ", parameters.Select(p => "`" + p.Key + "`")),
                string.Join(", ", parameters.Select(p => "@" + p.Key)));
            if (mgmtObject.SqlAutoIncrement)
            {
                script += " RETURNING `" + mgmtObject.Parameters.First(p => p.Type == ManagementPropertyType.SQLIdentity).Key + "`";
            }
            return script;
        }

        public string _buildUpdateScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject)
        {
            var parameters = mgmtObject.Parameters.Where(p => _includeParameter(ManagementAction.Update, p)).ToList();
            foreach (var parameter in parameters)
            {
                executor.AddParameter("@" + parameter.Key, parameter.Value ?? DBNull.Value);
            }
            return string.Format("UPDATE `{0}` SET {1}{2}", mgmtObject.TableName,
                string.Join(", ", parameters.Select(p => "`" + p.Key + "` = @" + p.Key)),
                _buildWhereClause(executor, mgmtObject.Parameters));
        }

        public string _buildDeleteScript<IDType>(IExecutor executor, ManagementObject<IDType> mgmtObject)
        {
            return string.Format("DELETE FROM `{0}`{1}", mgmtObject.TableName, _buildWhereClause(executor, mgmtObject.Parameters));
        }

        public string _buildWhereClause(IExecutor executor, ManagementParameter[] managementParameter)
        {
            var keys = managementParameter.Where(p => p.Type == ManagementPropertyType.SQLIdentity).ToList();
            foreach (var key in keys)
            {
                executor.AddParameter("@Where" + key.Key, key.Value);
            }
            return " WHERE " + string.Join(" AND ", keys.Select(k => "`" + k.Key + "` = @Where" + k.Key));
        }

        /// <summary>
        /// The identity column is set only by an insert that names its value; every other column is written by inserts and updates.
        /// </summary>
        public bool _includeParameter(ManagementAction action, ManagementParameter parameter)
        {
            if (parameter.Type != ManagementPropertyType.SQLIdentity)
            {
                return action != ManagementAction.Delete;
            }
            return action == ManagementAction.Insert && parameter.Value != null && !parameter.Value.Equals(0) && !parameter.Value.Equals(Guid.Empty);
        }
    }
}

// Stands in for DacFx's DacServices (Microsoft.SqlServer.Dac), which deploys only to SQL Server: only the members that 005
// call. It deploys a package to MariaDB through MySqlConnector: it creates the database where missing and runs the
// package's script on it, statement by statement, split as the mysql command-line client splits it.
using System;
using System.Collections.Generic;
using System.Text;
using MySqlConnector;

namespace Microsoft.SqlServer.Dac
{
    public sealed class DacServices
    {
        private readonly string connectionString;

        public DacServices(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Deploy(DacPackage package, string targetDatabaseName, bool upgradeExisting)
        {
            if (package == null)
                throw new ArgumentNullException(nameof(package));
            if (String.IsNullOrWhiteSpace(targetDatabaseName))
                throw new ArgumentNullException(nameof(targetDatabaseName));

            // The server of the connection string, without its database (which may not exist yet).
            var server = new MySqlConnectionStringBuilder(connectionString) { Database = "", AllowUserVariables = true };
            using (var connection = new MySqlConnection(server.ConnectionString))
            {
                connection.Open();
                using (var command = new MySqlCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name", connection))
                {
                    command.Parameters.AddWithValue("@name", targetDatabaseName);
                    var exists = Convert.ToInt64(command.ExecuteScalar()) > 0;
                    if (exists && !upgradeExisting)
                        throw new InvalidOperationException($"The database '{targetDatabaseName}' already exists and upgrading it was not allowed.");
                    if (!exists)
                    {
                        command.CommandText = "CREATE DATABASE `" + targetDatabaseName.Replace("`", "``") + "`";
                        command.ExecuteNonQuery();
                    }
                }

                connection.ChangeDatabase(targetDatabaseName);
                foreach (var statement in SplitStatements(package.Script))
                {
                    using (var command = new MySqlCommand(statement, connection))
                        command.ExecuteNonQuery();
                }
            }
        }

        // Splits a script as the mysql client does: statements end at the delimiter (';', or the one a DELIMITER line sets)
        // outside quotes; '--' and '#' comments are dropped.
        private static IEnumerable<string> SplitStatements(string script)
        {
            var delimiter = ";";
            var statement = new StringBuilder();
            char quote = '\0';
            foreach (var rawLine in script.Replace("\r\n", "\n").Split('\n'))
            {
                var line = rawLine;
                if (quote == '\0' && statement.ToString().Trim().Length == 0
                    && line.TrimStart().StartsWith("DELIMITER ", StringComparison.OrdinalIgnoreCase))
                {
                    delimiter = line.Trim().Substring("DELIMITER ".Length).Trim();
                    continue;
                }

                for (var i = 0; i < line.Length; i++)
                {
                    var c = line[i];
                    if (quote != '\0')
                    {
                        if (c == '\\' && quote != '`' && i + 1 < line.Length)
                            statement.Append(c).Append(line[++i]);
                        else
                        {
                            statement.Append(c);
                            if (c == quote)
                                quote = '\0';
                        }
                    }
                    else if (c == '#' || (c == '-' && i + 1 < line.Length && line[i + 1] == '-'
                        && (i + 2 == line.Length || Char.IsWhiteSpace(line[i + 2]))))
                        break;
                    else if (String.CompareOrdinal(line, i, delimiter, 0, delimiter.Length) == 0)
                    {
                        if (statement.ToString().Trim().Length > 0)
                            yield return statement.ToString();
                        statement.Clear();
                        i += delimiter.Length - 1;
                    }
                    else
                    {
                        statement.Append(c);
                        if (c == '\'' || c == '"' || c == '`')
                            quote = c;
                    }
                }
                statement.Append('\n');
            }

            if (statement.ToString().Trim().Length > 0)
                yield return statement.ToString();
        }
    }
}

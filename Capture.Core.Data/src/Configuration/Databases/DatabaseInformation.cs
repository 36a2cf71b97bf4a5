using System;
using Capture.Core.Data.Contracts.Configuration;
using MySqlConnector;

namespace Capture.Core.Data.Configuration.Databases
{
    /// <summary>
    /// One database of the cluster: its kind, its id among the cluster's databases of that kind (none for the core database),
    /// its name and server, and the version that its server reports (none when it cannot be reached).
    /// </summary>
    [Serializable]
    public class DatabaseInformation
    {
        public DatabaseType Type { get; set; }
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Server { get; set; }
        public string Version { get; set; }

        public DatabaseInformation() { }

        internal DatabaseInformation(DatabaseType type, int? id, string connectionString)
        {
            var builder = new MySqlConnectionStringBuilder(connectionString);
            Type = type;
            Id = id;
            Name = builder.Database;
            Server = builder.Server;
            try
            {
                using (var connection = new MySqlConnection(connectionString))
                {
                    connection.Open();
                    Version = connection.ServerVersion;
                }
            }
            catch (MySqlException)
            {
                // not reachable: no version
            }
        }
    }
}

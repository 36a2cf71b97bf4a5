using System.Data.Common;
using AlvaDor.Encryption;

namespace Capture.Core.Utility
{
    /// <summary>
    /// Connection strings of the MariaDB databases (core, cache, monitor, reporting): server, port, database, user and
    /// password, followed by the database's post-pend string of further options.
    /// </summary>
    public static class Database
    {
        private const string ServerKey = "Server";
        private const string PortKey = "Port";
        private const string DatabaseKey = "Database";
        private const string UserKey = "User ID";
        private const string PasswordKey = "Password";

        /// <summary>
        /// Builds a connection string; <paramref name="encrypted"/> says that the password is kept encrypted (as the
        /// configuration and the core database keep it) and is decrypted into the string. An empty password is kept as is.
        /// The instance names a SQL Server instance, which MariaDB does not have: it is not written.
        /// </summary>
        public static string BuildConnection(string server, string instance, string database, string port, string user, string password, string postPend, bool encrypted = false)
        {
            if (encrypted && !string.IsNullOrEmpty(password))
                password = Encryptor.DecryptKey(password);

            var builder = new DbConnectionStringBuilder();
            Add(builder, ServerKey, server);
            Add(builder, PortKey, port);
            Add(builder, DatabaseKey, database);
            Add(builder, UserKey, user);
            Add(builder, PasswordKey, password);

            var connectionString = builder.ConnectionString;
            if (!string.IsNullOrWhiteSpace(postPend))
                connectionString += ";" + postPend.Trim().TrimStart(';');
            return connectionString;
        }

        /// <summary>
        /// Reads a connection string back into its parts; what is not one of them is the post-pend string. The instance is
        /// always empty (see <see cref="BuildConnection"/>).
        /// </summary>
        public static ConnectionStringProperties ParseConnectionStringProperties(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return new ConnectionStringProperties
            {
                Server = Take(builder, ServerKey),
                Instance = "",
                Port = Take(builder, PortKey),
                Database = Take(builder, DatabaseKey),
                UserName = Take(builder, UserKey),
                Password = Take(builder, PasswordKey),
                PostPendString = builder.ConnectionString
            };
        }

        private static void Add(DbConnectionStringBuilder builder, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
                builder[key] = value;
        }

        private static string Take(DbConnectionStringBuilder builder, string key)
        {
            object value;
            if (!builder.TryGetValue(key, out value))
                return "";
            builder.Remove(key);
            return value.ToString();
        }
    }

    public class ConnectionStringProperties
    {
        public string Server { get; set; }
        public string Instance { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PostPendString { get; set; }
    }
}

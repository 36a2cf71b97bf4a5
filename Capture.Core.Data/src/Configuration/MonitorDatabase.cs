/*
 * Holds the connection settings for one monitored database and exposes them as data-contract
 * members for serialization and as management properties. Four constructors fill the settings from
 * an API object, from raw values tied to a core database connection string, or from raw values
 * alone. BuildConnectionString turns the stored settings into a connection string through
 * Database.BuildConnection.
 */
using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using Capture.Core.Utility;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// IsReference = true makes DataContractSerializer keep object identity, so an instance reached
    /// twice in one graph is written once and then referenced.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(MonitorDatabase))]
    [ManagementClass("MonitorDatabases", true)]
    public class MonitorDatabase : ManagementObject<int>, IMonitorDatabase
    {
        [ManagementProperty]
        [DataMember]
        public string Server { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Instance { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Port { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Name { get; set; }

        [ManagementProperty]
        [DataMember]
        public string UserName { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Password { get; set; }

        [ManagementProperty]
        [DataMember]
        public string DbPostPend { get; set; }

        /// <summary>
        /// Starts as true for instances created with new; the constructors that take an active flag
        /// overwrite it.
        /// </summary>
        private bool _active = true;

        [ManagementProperty]
        [DataMember]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        #region Constructors

        public MonitorDatabase()
        {
        }

        /// <summary>
        /// Copies every setting from the API object as it is, with no trimming, unlike the other
        /// constructors. The API's Id becomes ID and its PostPendString becomes DbPostPend.
        /// </summary>
        public MonitorDatabase(Cluster cluster, Capture.Core.Data.Api.Configuration.MonitorDatabase monitorDatabaseApi)
        {
            this.ManagementDb = new ManagementDB(cluster);
            this.Server = monitorDatabaseApi.Server;
            this.Instance = monitorDatabaseApi.Instance;
            this.Port = monitorDatabaseApi.Port;
            this.Name = monitorDatabaseApi.Name;
            this.UserName = monitorDatabaseApi.UserName;
            this.Password = monitorDatabaseApi.Password;
            this.Active = monitorDatabaseApi.Active;
            this.ID = monitorDatabaseApi.Id;
            this.DbPostPend = monitorDatabaseApi.PostPendString;
        }

        /// <summary>
        /// The short id widens to the int ID. Each optional text field is trimmed only when it is
        /// non-empty, so null or empty input leaves that property null. Trim(' ') strips spaces
        /// only, so " 1433 " becomes "1433" but tabs stay. Server and Name are stored untrimmed.
        /// </summary>
        public MonitorDatabase(ICoreDB coreDb, short id, string name, string server, string instance, string port, string userName, string password, bool active, string dbPostPend)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            ID = id;
            Server = server;
            if (!string.IsNullOrEmpty(instance))
                Instance = instance.Trim(' ');
            if (!string.IsNullOrEmpty(port))
                Port = port.Trim(' ');
            Name = name;
            if (!string.IsNullOrEmpty(userName))
                UserName = userName.Trim(' ');
            if (!string.IsNullOrEmpty(password))
                Password = password.Trim(' ');
            if (!string.IsNullOrEmpty(dbPostPend))
                DbPostPend = dbPostPend.Trim(' ');
            Active = active;
        }

        /// <summary>
        /// Same trimming rules as the constructor above, but ID is not set here, and Active is
        /// always true.
        /// </summary>
        public MonitorDatabase(ICoreDB coreDb, string name, string server, string instance, string port, string userName, string password, string dbPostPend)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);

            Server = server;
            if (!string.IsNullOrEmpty(instance))
                Instance = instance.Trim(' ');
            if (!string.IsNullOrEmpty(port))
                Port = port.Trim(' ');
            Name = name;
            if (!string.IsNullOrEmpty(userName))
                UserName = userName.Trim(' ');
            if (!string.IsNullOrEmpty(password))
                Password = password.Trim(' ');
            if (!string.IsNullOrEmpty(dbPostPend))
                DbPostPend = dbPostPend.Trim(' ');
            Active = true;
        }

        /// <summary>
        /// Does not assign ManagementDb; otherwise it matches the constructor above.
        /// </summary>
        public MonitorDatabase(string name, string server, string instance, string port, string userName, string password, string dbPostPend)
        {
            Server = server;
            if (!string.IsNullOrEmpty(instance))
                Instance = instance.Trim(' ');
            if (!string.IsNullOrEmpty(port))
                Port = port.Trim(' ');
            Name = name;
            if (!string.IsNullOrEmpty(userName))
                UserName = userName.Trim(' ');
            if (!string.IsNullOrEmpty(password))
                Password = password.Trim(' ');
            if (!string.IsNullOrEmpty(dbPostPend))
                DbPostPend = dbPostPend.Trim(' ');
            Active = true;
        }

        #endregion

        /// <summary>
        /// The arguments are positional: Name goes before Port, which differs from the order the
        /// properties are declared in.
        /// </summary>
        public string BuildConnectionString()
        {
            return Database.BuildConnection(this.Server, this.Instance, this.Name, this.Port, this.UserName, this.Password, this.DbPostPend, true);
        }
    }
}

/*
 * Holds the settings for one cache database: server, instance, port, name, credentials, postpend
 * suffix, and the versioning and active flags, marked for management tooling and data-contract
 * serialization. Several constructors fill it from different sources: a copy of another
 * ICacheDatabase, raw values read through the core database, a new-cache request, or an API
 * object. Most constructors also attach a ManagementDB built from a connection string or a
 * cluster. The raw-value constructors trim spaces from optional strings and turn a missing
 * postpend into an empty string. The Database property builds a CacheDB around this record on its
 * first read and keeps that instance.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Access;


namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// IsReference = true makes the serializer keep object identity, so an instance reached from
    /// several places is written once and referenced elsewhere.
    /// </summary>
    [DataContract(IsReference = true)]
    [ManagementClass("CacheDatabases", true)]
    [KnownType(typeof(CacheDatabase))]
    public class CacheDatabase : ManagementObject<int>, ICacheDatabase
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
        /// EmitDefaultValue = false leaves a false value out of the serialized output, and
        /// IsRequired = false lets payloads without the member deserialize with the default of
        /// false.
        /// </summary>
        [ManagementProperty]
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public bool VersioningEnabled { get; set; }

        /// <summary>
        /// Starts as true, so an instance made with the parameterless constructor is active unless
        /// it is set otherwise.
        /// </summary>
        private bool _active = true;
        [ManagementProperty]
        [DataMember]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public CacheDatabase()
        {
        }

        /// <summary>
        /// Creates a new ManagementDB from the source's connection string instead of sharing the
        /// source's instance; every other value is copied as-is, without trimming.
        /// </summary>
        public CacheDatabase(ICacheDatabase cacheDatabase)
        {
            ManagementDb = new Access.ManagementDB(cacheDatabase.ManagementDb.ConnectionString);
            Server = cacheDatabase.Server;
            Instance = cacheDatabase.Instance;
            Port = cacheDatabase.Port;
            Name = cacheDatabase.Name;
            UserName = cacheDatabase.UserName;
            Password = cacheDatabase.Password;
            Active = cacheDatabase.Active;
            ID = cacheDatabase.ID;
            DbPostPend = cacheDatabase.DbPostPend;
            VersioningEnabled = cacheDatabase.VersioningEnabled;
        }

        /// <summary>
        /// Used when given a cluster should pull cachedb off the management db
        /// </summary>
        public CacheDatabase(ICluster cluster)
        {
            // Only ManagementDb is set here; the strings stay null and Active stays true until
            // they are assigned elsewhere.
            ManagementDb = new Access.ManagementDB(cluster);
            
        }

        /// <summary>
        /// Ctr to be used when connecting to cache dbs from the core database
        /// </summary>
        public CacheDatabase(ICoreDB coreDb, short id, string name, string server, string instance, string port, string userName, string password, bool active, string dbPostPend, bool versioningEnabled)
        {
            ManagementDb = new Access.ManagementDB(coreDb.ConnectionString);
            ID = id;
            // Server and Name are stored untrimmed, unlike the optional fields below.
            Server = server;
            // Trim(' ') removes only space characters, not tabs or newlines; for example "
            // SQLEXPRESS " becomes "SQLEXPRESS", while null or "" leaves Instance null.
            if (!String.IsNullOrEmpty(instance))
            {
                Instance = instance.Trim(' ');
            }
            if (!String.IsNullOrEmpty(port))
            {
                Port = port.Trim(' ');
            }
            Name = name;
            if (!String.IsNullOrEmpty(userName))
            {
                UserName = userName.Trim(' ');
            }
            if (!String.IsNullOrEmpty(password))
            {
                Password = password.Trim(' ');
            }
            // DbPostPend always ends up non-null here: null or "" becomes "", and " _v2 " becomes
            // "_v2".
            if (!String.IsNullOrEmpty(dbPostPend))
            {
                DbPostPend = dbPostPend.Trim(' ');
            }
            else
            {
                DbPostPend = "";
            }
            Active = active;
            VersioningEnabled = versioningEnabled;
        }

        /// <summary>
        /// Ctr to be used when connecting to cache dbs from the core database
        /// </summary>
        public CacheDatabase(ICoreDB coreDb, string name, string server, string instance, string port, string userName, string password, string dbPostPend)
        {
            // Uses the same normalization as the previous constructor, but ID is not set, so it
            // keeps the base default; Active is forced to true and VersioningEnabled to false.
            ManagementDb = new Access.ManagementDB(coreDb.ConnectionString);
            Server = server;
            if (!String.IsNullOrEmpty(instance))
            {
                Instance = instance.Trim(' ');
            }
            if (!String.IsNullOrEmpty(port))
            {
                Port = port.Trim(' ');
            }
            Name = name;
            if (!String.IsNullOrEmpty(userName))
            {
                UserName = userName.Trim(' ');
            }
            if (!String.IsNullOrEmpty(password))
            {
                Password = password.Trim(' ');
            }
            if (!String.IsNullOrEmpty(dbPostPend))
            {
                DbPostPend = dbPostPend.Trim(' ');
            }
            else
            {
                DbPostPend = "";
            }
            Active = true;
            VersioningEnabled = false;
        }

        /// <summary>
        /// Ctr to be used when server making a new cache for a cluster.
        /// </summary>
        public CacheDatabase(string name, string server, string instance, string port, string userName, string password, string dbPostPend)
        {
            // No ManagementDb is assigned, so it keeps whatever value the base class gives it.
            Server = server;
            if (!String.IsNullOrEmpty(instance))
            {
                Instance = instance.Trim(' ');
            }
            if (!String.IsNullOrEmpty(port))
            {
                Port = port.Trim(' ');
            }
            Name = name;
            if (!String.IsNullOrEmpty(userName))
            {
                UserName = userName.Trim(' ');
            }
            if (!String.IsNullOrEmpty(password))
            {
                Password = password.Trim(' ');
            }
            if (!String.IsNullOrEmpty(dbPostPend))
            {
                DbPostPend = dbPostPend.Trim(' ');
            }
            else
            {
                DbPostPend = "";
            }
            Active = true;
            VersioningEnabled = false;
        }

        /// <summary>
        /// Used when given a cluster giving a cache db to load in
        /// </summary>
        public CacheDatabase(ICluster cluster, Api.Configuration.CacheDatabase cacheDatabaseApi)
        {
            // Maps the API object's Id and PostPendString to ID and DbPostPend; values are taken
            // without trimming or turning null into "".
            ManagementDb = new Access.ManagementDB(cluster);
            Server = cacheDatabaseApi.Server;
            Instance = cacheDatabaseApi.Instance;
            Port = cacheDatabaseApi.Port;
            Name = cacheDatabaseApi.Name;
            UserName = cacheDatabaseApi.UserName;
            Password = cacheDatabaseApi.Password;
            Active = cacheDatabaseApi.Active;
            ID = cacheDatabaseApi.Id;
            DbPostPend = cacheDatabaseApi.PostPendString;
            VersioningEnabled = cacheDatabaseApi.VersioningEnabled;
        }

        /// <summary>
        /// Holds the CacheDB created on the first read of Database.
        /// </summary>
        private ICacheDB _database;
        public ICacheDB Database
        {
            get
            {
                // The first read constructs a CacheDB from this record, and later reads return
                // that same instance.
                if (_database == null)
                {
                    _database = new CacheDB(this);
                }
                return _database;
            }
            set
            {

            }
        }
    }
}

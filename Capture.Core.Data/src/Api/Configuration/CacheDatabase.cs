/*
 * Holds one cache database's connection and state settings as a data contract. It can be filled
 * three ways: by copying another instance, by building from an ICacheDatabase, or through Replace,
 * which overwrites an existing instance in place from the configuration record. Both source types
 * expose ID and DbPostPend, which land in Id and PostPendString; the other names match.
 */
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using System.Runtime.Serialization;
using CacheDatabaseDto = Capture.Core.Data.Configuration.CacheDatabase;



namespace Capture.Core.Data.Api.Configuration
{
    [DataContract]
    public class CacheDatabase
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
        public bool Active { get; set; }
        
		[ManagementProperty]
        [DataMember]
		public int Id { get; set; }		

        /// <summary>
        /// This property has no DataMember, so the data contract serializer does not write it and a
        /// round trip brings it back null. The copy constructors and Replace still carry it across.
        /// </summary>
        public string PostPendString { get; set; }

        /// <summary>
        /// EmitDefaultValue=false leaves a false value out of the serialized form, and
        /// IsRequired=false lets a reader accept its absence, so both cases read back as false.
        /// </summary>
        [ManagementProperty]
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public bool VersioningEnabled { get; set; }


        public CacheDatabase() { }
        /// <summary>
        /// Copies all ten properties, including PostPendString, so later edits to the new instance
        /// do not affect the source.
        /// </summary>
        internal CacheDatabase(CacheDatabase cacheDatabase)
        {
            Server = cacheDatabase.Server;
            Instance = cacheDatabase.Instance;
            Port = cacheDatabase.Port;
            Name = cacheDatabase.Name;
            UserName = cacheDatabase.UserName;
            Password = cacheDatabase.Password;
            Active = cacheDatabase.Active;
            Id = cacheDatabase.Id;
            PostPendString = cacheDatabase.PostPendString;
            VersioningEnabled = cacheDatabase.VersioningEnabled;

        }
        internal CacheDatabase(ICacheDatabase cacheDatabase)
        {
            Server = cacheDatabase.Server;
            Instance = cacheDatabase.Instance;
            Port = cacheDatabase.Port;
            Name = cacheDatabase.Name;
            UserName = cacheDatabase.UserName;
            Password = cacheDatabase.Password;
            Active = cacheDatabase.Active;
            Id = cacheDatabase.ID;
            PostPendString = cacheDatabase.DbPostPend;
            VersioningEnabled = cacheDatabase.VersioningEnabled;

        }

        /// <summary>
        /// Writes into the existing object instead of returning a new one, so every holder of
        /// oldCacheDatabase sees the new settings. A null argument throws NullReferenceException on
        /// the first member access.
        /// </summary>
        internal static void Replace(CacheDatabaseDto cacheDatabase, CacheDatabase oldCacheDatabase)
        {

            oldCacheDatabase.Server = cacheDatabase.Server;
            oldCacheDatabase.Instance = cacheDatabase.Instance;
            oldCacheDatabase.Port = cacheDatabase.Port;
            oldCacheDatabase.Name = cacheDatabase.Name;
            oldCacheDatabase.UserName = cacheDatabase.UserName;
            oldCacheDatabase.Password = cacheDatabase.Password;
            oldCacheDatabase.Active = cacheDatabase.Active;
            oldCacheDatabase.Id = cacheDatabase.ID;
            oldCacheDatabase.PostPendString = cacheDatabase.DbPostPend;
            oldCacheDatabase.VersioningEnabled = cacheDatabase.VersioningEnabled;
        }

    }

}

using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Role))]
    [ManagementClass("Roles", false)]
    public class Role : ManagementObject<Guid>, IRole
    {
        [ManagementProperty]
        [DataMember]
        public string Name { get; set; }

        [ManagementProperty]
        [DataMember]
        public int DefaultActivityProcessThreads { get; set; }

        [ManagementProperty]
        [DataMember]
        public int DefaultJobThreads { get; set; }

        [ManagementProperty]
        [DataMember]
        public int DefaultPollInterval { get; set; }

        public Role()
        {
        }

        public Role(IRole role)
        {
            if (role.ManagementDb != null)
            {
                ManagementDb = new ManagementDB(role.ManagementDb.ConnectionString);
            }
            ID = role.ID;
            Name = role.Name;
            DefaultActivityProcessThreads = role.DefaultActivityProcessThreads;
            DefaultJobThreads = role.DefaultJobThreads;
            DefaultPollInterval = role.DefaultPollInterval;
        }

        public Role(ICoreDB coreDb, Guid id, string name, int defaultActivityProcessThreads, int defaultJobThreads, int defaultPollInterval)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            ID = id;
            Name = name;
            DefaultActivityProcessThreads = defaultActivityProcessThreads;
            DefaultJobThreads = defaultJobThreads;
            DefaultPollInterval = defaultPollInterval;
        }
    }
}

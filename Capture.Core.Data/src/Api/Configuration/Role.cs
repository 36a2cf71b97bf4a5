using Capture.Core.Data.Contracts.Configuration;
using System;
using System.Linq;
using RoleDto = Capture.Core.Data.Configuration.Role;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class Role
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int DefaultActivityProcessThreads { get; set; }
        public int DefaultJobThreads { get; set; }
        public int DefaultPollInterval { get; set; }

        public Role() { }

        internal Role(IRole role)
        {
            Replace(role, this);
        }

        internal static void Replace(IRole role, Role oldRole)
        {
            oldRole.Id = role.ID;
            oldRole.Name = role.Name;
            oldRole.DefaultActivityProcessThreads = role.DefaultActivityProcessThreads;
            oldRole.DefaultJobThreads = role.DefaultJobThreads;
            oldRole.DefaultPollInterval = role.DefaultPollInterval;
        }

        internal static IRole ConvertToIRole(ICluster cluster, Role role)
        {
            return cluster.Roles.SingleOrDefault(r => r.ID == role.Id);
        }

        public static implicit operator Role(RoleDto role)
        {
            return new Role(role);
        }
    }
}

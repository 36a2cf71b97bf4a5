using System;
using System.IO;
using System.Linq;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Access;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Tests
{
    /// <summary>
    /// A core database set up for batches: a role, an action step and a manual step, a workflow of the two, a cache database
    /// made from its package and a cache folder, all added as the back end adds them.
    /// </summary>
    public class Workflow : CoreDatabase
    {
        public readonly Guid RoleId = Guid.NewGuid();
        public readonly Guid ActionDefinitionId = Guid.NewGuid();
        public readonly Guid ManualDefinitionId = Guid.NewGuid();

        public Workflow()
        {
            var coreDb = new CoreDB(ConnectionString);
            new Role(coreDb, RoleId, "Scanner", 2, 1, 10).AddToDB();
            AddDefinition(coreDb, ActionDefinitionId, "Classify", ActivityType.Action);
            AddDefinition(coreDb, ManualDefinitionId, "Verify", ActivityType.Manual);

            Cluster = NewCluster();
            Process = ActivityProcessLogic.Add(Cluster, null, null, "Entry Process", WorkItemType.Batch).Payload;
            Verify = ActivityLogic.Add(Cluster, Process, null, null, null, null, (short)0, ManualDefinitionId, "", "", "").Payload;
            Classify = ActivityLogic.Add(Cluster, Process, null, null, Verify.Id, null, (short)0, ActionDefinitionId, "", "", "").Payload;
            Process = ActivityProcessLogic.Set(Cluster, Process, null, Classify.Id, null).Payload;

            var cacheDatabase = CacheDatabaseLogic.New(Cluster, null, Name + "_cache", "localhost", null, "3306", "capture", "capture",
                Path.Combine(Packages, "CacheDatabase.dacpac"), null).Payload;
            CacheDatabaseLogic.Add(Cluster, cacheDatabase, null, null, null, null, null, null, null);
            CachePathLogic.Add(Cluster, "Cache", Path.Combine(Folder, "cache"), "yyyy\\MM", true, 1, null, null, null, null);
        }

        public Cluster Cluster { get; }

        public Api.Configuration.ActivityProcess Process { get; }

        public Api.Configuration.Activity Classify { get; }

        public Api.Configuration.Activity Verify { get; }

        private void AddDefinition(CoreDB coreDb, Guid id, string name, ActivityType type)
        {
            new ActivityDefinition
            {
                ManagementDb = new ManagementDB(ConnectionString),
                ID = id, DefinitionBaseId = id, RoleID = RoleId, Version = 1, Name = name, ActivityType = type, Active = true
            }.AddToDB();
        }
    }
}

using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Worker))]
    [ManagementClass("Workers", true)]
    public class Worker : ManagementObject<int>, IWorker
    {
        [ManagementProperty]
        [DataMember]
        public string MachineName { get; set; }

        [ManagementProperty]
        [DataMember]
        public string ServiceName { get; set; }

        [ManagementProperty]
        [DataMember]
        public Guid RoleID { get; set; }

        [ManagementProperty]
        [DataMember]
        public short Threads { get; set; }

        [ManagementProperty]
        [DataMember]
        public short JobThreads { get; set; }

        [ManagementProperty]
        [DataMember]
        public int PollInterval { get; set; }

        [ManagementProperty]
        [DataMember]
        public string Profile { get; set; }

        public Worker()
        {
        }

        public Worker(IWorker worker)
        {
            if (worker.ManagementDb != null)
            {
                ManagementDb = new ManagementDB(worker.ManagementDb.ConnectionString);
            }
            ID = worker.ID;
            MachineName = worker.MachineName;
            ServiceName = worker.ServiceName;
            RoleID = worker.RoleID;
            Threads = worker.Threads;
            JobThreads = worker.JobThreads;
            PollInterval = worker.PollInterval;
            Profile = worker.Profile;
        }

        public Worker(ICoreDB coreDb, string machineName, string serviceName, Guid roleId, short threads, short jobThreads, int pollInterval, string profile)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            MachineName = machineName;
            ServiceName = serviceName;
            RoleID = roleId;
            Threads = threads;
            JobThreads = jobThreads;
            PollInterval = pollInterval;
            Profile = profile;
        }
    }
}

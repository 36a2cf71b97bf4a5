using Capture.Core.Data.Contracts.Configuration;
using System;
using WorkerDto = Capture.Core.Data.Configuration.Worker;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class Worker
    {
        public int Id { get; set; }
        public string MachineName { get; set; }
        public string ServiceName { get; set; }
        public Guid RoleID { get; set; }
        public short Threads { get; set; }
        public short JobThreads { get; set; }
        public int PollInterval { get; set; }
        public string Profile { get; set; }

        public Worker() { }

        internal Worker(IWorker worker)
        {
            Replace(worker, this);
        }

        internal static void Replace(IWorker worker, Worker oldWorker)
        {
            oldWorker.Id = worker.ID;
            oldWorker.MachineName = worker.MachineName;
            oldWorker.ServiceName = worker.ServiceName;
            oldWorker.RoleID = worker.RoleID;
            oldWorker.Threads = worker.Threads;
            oldWorker.JobThreads = worker.JobThreads;
            oldWorker.PollInterval = worker.PollInterval;
            oldWorker.Profile = worker.Profile;
        }

        public static implicit operator Worker(WorkerDto worker)
        {
            return new Worker(worker);
        }
    }
}

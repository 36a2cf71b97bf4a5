namespace EVVIVO.IPC.Contracts
{
    public class WorkerConfig
    {
        public string PipeName { get; private set; }
        public string WorkerDll { get; private set; }
        public IPCMode Mode { get; private set; }
        public int WorkerCount { get; private set; }
        public WorkerBitness Bitness { get; private set; }

        public static WorkerConfig CreateWorkerConfig<TRequest, TResponse, TProgress>(string pipeName, string workerDll,
            IPCMode mode, int workerCount, WorkerBitness bitness)
            where TRequest : IWorkerRequest
            where TResponse : IWorkerResponse
            where TProgress : IWorkerProgressResponse
        {
            return new WorkerConfig
            {
                PipeName = pipeName,
                WorkerDll = workerDll,
                Mode = mode,
                WorkerCount = workerCount,
                Bitness = bitness
            };
        }
    }
}

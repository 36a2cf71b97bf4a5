namespace EVVIVO.IPC.Contracts
{
    public abstract class WorkerContractBase<TRequest, TResponse, TProgress>
        where TRequest : IWorkerRequest
        where TResponse : IWorkerResponse
        where TProgress : IWorkerProgressResponse
    {
        public abstract TResponse DoWork(TRequest request, IIpcLogger ipcLogger, IProgessNotifier<TProgress> progress);

        public abstract void OnHostExit();
    }
}

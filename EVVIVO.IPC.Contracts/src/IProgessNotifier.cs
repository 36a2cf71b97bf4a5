namespace EVVIVO.IPC.Contracts
{
    public interface IProgessNotifier<T> where T : IWorkerProgressResponse
    {
        void Notify(T progress);
    }
}

namespace EVVIVO.IPC.Contracts
{
    public interface IWorkerProgressResponse
    {
    }
}

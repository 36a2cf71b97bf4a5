namespace EVVIVO.IPC.Contracts
{
    public interface IWorkerResponse
    {
    }
}

namespace EVVIVO.IPC.Contracts
{
    public interface IWorkerRequest
    {
    }
}

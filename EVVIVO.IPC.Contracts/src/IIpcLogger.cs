namespace EVVIVO.IPC.Contracts
{
    public interface IIpcLogger
    {
    }
}

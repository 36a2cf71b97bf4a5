namespace EVVIVO.Logging.Multicast.Contracts
{
    public interface ILogProvider
    {
    }
}

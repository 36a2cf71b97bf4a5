namespace EVVIVO.Persistence.Contracts
{
    public interface ISerializedObjectStore
    {
        bool TryGetConfigurationEntry(string scope, string key, out string value);
    }
}

/*
 * Reads the connection string name from the serialized object store's configuration, under the
 * Batch scope and the ConnectionStringName key.
 */
using EVVIVO.Logging.Contracts;
using EVVIVO.Persistence.Contracts;
using WebCapture.Contracts.Services;

namespace WebCapture.Services
{
    public class PersistenceService : IPersistenceService
    {
        private readonly ISerializedObjectStore _objectStore;
        private readonly ILogger _logger;

        private const string BatchScopeKey = "Batch";
        private const string ConnectionStringName = "ConnectionStringName";

        public PersistenceService(ISerializedObjectStore objectStore, ILogger logger)
        {
            _objectStore = objectStore;
            _logger = logger;
        }

        public string GetConnectionStringName()
        {
            // The boolean result of the try call is ignored, so a missing entry returns whatever
            // value the store put in its out parameter.
            _objectStore.TryGetConfigurationEntry(BatchScopeKey, ConnectionStringName, out string connectionString);
            return connectionString;
        }
    }
}

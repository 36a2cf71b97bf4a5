/*
 * Base provider that keeps the constructor's config in a settable LogConfig property.
 */
namespace EVVIVO.Logging.Multicast.Contracts
{
    public abstract class LogProvider : ILogProvider
    {
        public LogProvider(ILogConfig config)
        {
            this.LogConfig = config;
        }

        public ILogConfig LogConfig { get; set; }
    }
}

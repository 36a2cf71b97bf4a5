using System;

namespace EVVIVO.Logging.Contracts
{
    public interface ILoggerFactory
    {
        ILogger Create(Type type);
    }
}

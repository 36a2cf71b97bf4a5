/*
 * Settings for log providers: logging level, synchronous flag, retry interval and a free-form
 * property bag.
 */
using System.Collections.Generic;

namespace EVVIVO.Logging.Multicast.Contracts
{
    public interface ILogConfig
    {
        LoggingLevel LogLevel { get; set; }
        bool Synchronous { get; set; }
        double LogRetryInterval { get; set; }
        IDictionary<string, object> PropertyBag { get; set; }
    }
}

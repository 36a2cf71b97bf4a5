using System.Collections.Generic;
using EVVIVO.Logging.Multicast.Contracts;

namespace EVVIVO.Logging.Multicast
{
    public class LogConfig : ILogConfig
    {
        public LogConfig(LoggingLevel logLevel, bool synchronous, double logRetryInterval, IDictionary<string, object> propertyBag)
        {
            LogLevel = logLevel;
            Synchronous = synchronous;
            LogRetryInterval = logRetryInterval;
            PropertyBag = propertyBag;
        }

        public LoggingLevel LogLevel { get; set; }
        public bool Synchronous { get; set; }
        public double LogRetryInterval { get; set; }
        public IDictionary<string, object> PropertyBag { get; set; }
    }
}

using System.Collections.Generic;
using BinReflection;
using EVVIVO.Logging.Multicast.Contracts;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using Xunit;

namespace EVVIVO.Logging.Multicast.Tests
{
    public class RecordingProvider : LogProvider
    {
        public static readonly List<string> Received = new List<string>();

        public RecordingProvider(ILogConfig config) : base(config)
        {
        }

        [LogProviderMethod(LoggingLevel.Error, Codes.Core_CoreService_Error, Codes.Core_CoreService_WebServiceCallError)]
        public void WriteError(ILogEvent logEvent)
        {
            Received.Add(logEvent.LogCode + " " + logEvent.Message);
        }
    }

    public class MulticastLoggerTests
    {
        [Fact]
        public void AnEntryReachesTheProviderMethodOfItsLevelAndCodeOnly()
        {
            var config = new LogConfig(LoggingLevel.Verbose, true, 1000, new Dictionary<string, object>());
            Assert.Empty(new BinResolver(config, "/nonexistent/Provider.dll").ResolveProviders());

            var logger = new MulticastLogger(config, new BinResolver(config, typeof(RecordingProvider).Assembly.Location));
            logger.Error(Codes.Core_CoreService_Error, "call {0} failed", "GetBatch");
            logger.Error(Codes.Core_CoreService_HeartBeat, "wrong code");
            logger.Warning(Codes.Core_CoreService_Error, "wrong level");
            logger.AlterLoggingLevel(LoggingLevel.Critical);
            logger.Error(Codes.Core_CoreService_WebServiceCallError, "below the configured level");

            Assert.Equal(new[] { Codes.Core_CoreService_Error + " call GetBatch failed" }, RecordingProvider.Received);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EVVIVO.Logging.Multicast.Contracts;

namespace EVVIVO.Logging.Multicast
{
    /// <summary>
    /// Hands each entry that the configured level lets through (Always first, Verbose last) to the provider methods marked
    /// <see cref="LogProviderMethodAttribute"/> with the entry's level and with its code (or with no codes): each such method
    /// takes the <see cref="ILogEvent"/>, on the caller's thread where the configuration is synchronous, else on the pool.
    /// </summary>
    public class MulticastLogger : ILogger
    {
        private static readonly string ProcessName;
        private static readonly int ProcessId;

        private readonly ILogConfig _config;
        private readonly List<Tuple<ILogProvider, MethodInfo, LogProviderMethodAttribute>> _methods;

        static MulticastLogger()
        {
            using (var process = Process.GetCurrentProcess())
            {
                ProcessName = process.ProcessName;
                ProcessId = process.Id;
            }
        }

        public MulticastLogger(ILogConfig config, ILogProviderResolver resolver)
        {
            _config = config;
            _methods = (from provider in resolver.ResolveProviders()
                        from method in provider.GetType().GetMethods()
                        let attribute = method.GetCustomAttribute<LogProviderMethodAttribute>()
                        where attribute != null
                        select Tuple.Create(provider, method, attribute)).ToList();
        }

        public void Always(int logCode, string message, params object[] args) { Write(LoggingLevel.Always, logCode, Format(message, args), null, null); }
        public void Always(int logCode, string message) { Write(LoggingLevel.Always, logCode, message, null, null); }
        public void Always(int logCode, MethodBase methodBase, params object[] args) { Write(LoggingLevel.Always, logCode, methodBase.Name, methodBase, Parameters(methodBase, args)); }
        public void Always(int logCode, IDictionary<string, object> payload) { Write(LoggingLevel.Always, logCode, null, null, new Dictionary<string, object>(payload)); }

        public void Critical(int logCode, string message, params object[] args) { Write(LoggingLevel.Critical, logCode, Format(message, args), null, null); }
        public void Critical(int logCode, string message) { Write(LoggingLevel.Critical, logCode, message, null, null); }
        public void Critical(int logCode, MethodBase methodBase, params object[] args) { Write(LoggingLevel.Critical, logCode, methodBase.Name, methodBase, Parameters(methodBase, args)); }
        public void Critical(int logCode, IDictionary<string, object> payload) { Write(LoggingLevel.Critical, logCode, null, null, new Dictionary<string, object>(payload)); }

        public void Error(int logCode, string message, params object[] args) { Write(LoggingLevel.Error, logCode, Format(message, args), null, null); }
        public void Error(int logCode, string message) { Write(LoggingLevel.Error, logCode, message, null, null); }
        public void Error(int logCode, MethodBase methodBase, params object[] args) { Write(LoggingLevel.Error, logCode, methodBase.Name, methodBase, Parameters(methodBase, args)); }
        public void Error(int logCode, IDictionary<string, object> payload) { Write(LoggingLevel.Error, logCode, null, null, new Dictionary<string, object>(payload)); }

        public void Warning(int logCode, string message, params object[] args) { Write(LoggingLevel.Warning, logCode, Format(message, args), null, null); }
        public void Warning(int logCode, string message) { Write(LoggingLevel.Warning, logCode, message, null, null); }
        public void Warning(int logCode, MethodBase methodBase, params object[] args) { Write(LoggingLevel.Warning, logCode, methodBase.Name, methodBase, Parameters(methodBase, args)); }
        public void Warning(int logCode, IDictionary<string, object> payload) { Write(LoggingLevel.Warning, logCode, null, null, new Dictionary<string, object>(payload)); }

        public void Informational(int logCode, string message, params object[] args) { Write(LoggingLevel.Informational, logCode, Format(message, args), null, null); }
        public void Informational(int logCode, string message) { Write(LoggingLevel.Informational, logCode, message, null, null); }
        public void Informational(int logCode, MethodBase methodBase, params object[] args) { Write(LoggingLevel.Informational, logCode, methodBase.Name, methodBase, Parameters(methodBase, args)); }
        public void Informational(int logCode, IDictionary<string, object> payload) { Write(LoggingLevel.Informational, logCode, null, null, new Dictionary<string, object>(payload)); }

        public void Verbose(int logCode, string message, params object[] args) { Write(LoggingLevel.Verbose, logCode, Format(message, args), null, null); }
        public void Verbose(int logCode, string message) { Write(LoggingLevel.Verbose, logCode, message, null, null); }
        public void Verbose(int logCode, MethodBase methodBase, params object[] args) { Write(LoggingLevel.Verbose, logCode, methodBase.Name, methodBase, Parameters(methodBase, args)); }
        public void Verbose(int logCode, IDictionary<string, object> payload) { Write(LoggingLevel.Verbose, logCode, null, null, new Dictionary<string, object>(payload)); }

        public void AlterLoggingLevel(LoggingLevel newLevel)
        {
            _config.LogLevel = newLevel;
        }

        public void AlterSynchronous(bool synchronous)
        {
            _config.Synchronous = synchronous;
        }

        private static string Format(string message, object[] args)
        {
            return args == null || args.Length == 0 ? message : string.Format(message, args);
        }

        // The arguments that an event method passes on, by the names of its parameters.
        private static Dictionary<string, object> Parameters(MethodBase methodBase, object[] args)
        {
            return methodBase.GetParameters().Zip(args, (parameter, value) => new { parameter.Name, value })
                .ToDictionary(p => p.Name, p => p.value);
        }

        private void Write(LoggingLevel level, int logCode, string message, MethodBase method, Dictionary<string, object> payload)
        {
            if (level > _config.LogLevel)
                return;
            var targets = _methods.Where(m => m.Item3.LoggingLevel == level
                                              && (m.Item3.EventCodes.Length == 0 || m.Item3.EventCodes.Contains(logCode))).ToList();
            if (targets.Count == 0)
                return;

            var logEvent = new LogEvent
            {
                TimeStamp = PreciseDateTime.GetInstance().Now,
                Payload = payload ?? new Dictionary<string, object>(),
                Method = method,
                MachineName = Environment.MachineName,
                Message = message,
                ProcessName = ProcessName,
                ProcessId = ProcessId,
                ThreadId = Thread.CurrentThread.ManagedThreadId,
                LogCode = logCode
            };
            foreach (var target in targets)
            {
                if (_config.Synchronous)
                    target.Item2.Invoke(target.Item1, new object[] { logEvent });
                else
                    Task.Run(() => target.Item2.Invoke(target.Item1, new object[] { logEvent }));
            }
        }

        private class LogEvent : ILogEvent
        {
            public DateTime TimeStamp { get; set; }
            public Dictionary<string, object> Payload { get; set; }
            public MethodBase Method { get; set; }
            public string MachineName { get; set; }
            public string Message { get; set; }
            public string ProcessName { get; set; }
            public int ProcessId { get; set; }
            public int ThreadId { get; set; }
            public int LogCode { get; set; }
        }
    }
}

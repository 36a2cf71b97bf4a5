using System;
using Microsoft.Extensions.Logging;

namespace EVVIVO.Logging.Multicast.MsSQLiteProvider
{
    /// <summary>
    /// Lets code that logs through Microsoft.Extensions.Logging write to an EVVIVO logger, from a minimum level up.
    /// </summary>
    public class MsLoggerProviderInterop : ILoggerProvider
    {
        private readonly LogLevel _minimumLevel;
        private readonly EVVIVO.Logging.Contracts.ILogger _logger;

        public MsLoggerProviderInterop(LogLevel minimumLevel, EVVIVO.Logging.Contracts.ILogger logger)
        {
            _minimumLevel = minimumLevel;
            _logger = logger;
        }

        public ILogger CreateLogger(string categoryName)
        {
            return new InteropLogger(categoryName, _minimumLevel, _logger);
        }

        public void Dispose()
        {
        }

        private class InteropLogger : ILogger
        {
            private readonly string _category;
            private readonly LogLevel _minimumLevel;
            private readonly EVVIVO.Logging.Contracts.ILogger _logger;

            public InteropLogger(string category, LogLevel minimumLevel, EVVIVO.Logging.Contracts.ILogger logger)
            {
                _category = category;
                _minimumLevel = minimumLevel;
                _logger = logger;
            }

            public IDisposable BeginScope<TState>(TState state)
            {
                return null;
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                return logLevel != LogLevel.None && logLevel >= _minimumLevel;
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                if (!IsEnabled(logLevel))
                    return;

                // The message goes in as an argument, so braces in it are not read as a format.
                var message = _category + ": " + formatter(state, exception);

                switch (logLevel)
                {
                    case LogLevel.Trace:
                    case LogLevel.Debug:
                        _logger.Debug("{0}", WithException(message, exception));
                        break;
                    case LogLevel.Information:
                        _logger.Info("{0}", WithException(message, exception));
                        break;
                    case LogLevel.Warning:
                        _logger.Warning("{0}", WithException(message, exception));
                        break;
                    case LogLevel.Error:
                        if (exception == null) _logger.Error("{0}", message);
                        else _logger.Error("{0}", exception, message);
                        break;
                    case LogLevel.Critical:
                        if (exception == null) _logger.Critical("{0}", message);
                        else _logger.Critical("{0}", exception, message);
                        break;
                }
            }

            private static string WithException(string message, Exception exception)
            {
                return exception == null ? message : message + Environment.NewLine + exception;
            }
        }
    }
}

using System;

namespace EVVIVO.Logging.Contracts
{
    public interface ILogger
    {
        void Always(string message, params object[] args);

        void Critical(string message, params object[] args);

        void Critical(string message, Exception exception, params object[] args);

        void Debug(string message, params object[] args);

        void Error(string message, params object[] args);

        void Error(string message, Exception exception, params object[] args);

        void Fatal(string message, params object[] args);

        void Fatal(string message, Exception exception, params object[] args);

        void Info(string message, params object[] args);

        void Verbose(string message, params object[] args);

        void Warning(string message, params object[] args);
    }
}

/*
 * The client's log: one line a message on the console, with the level and time, and the exception in full.
 */
using System;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Host
{
    public class ConsoleLogger : ILogger
    {
        public void Always(string message, params object[] args) => Write("Always", message, null, args);

        public void Critical(string message, params object[] args) => Write("Critical", message, null, args);

        public void Critical(string message, Exception exception, params object[] args) => Write("Critical", message, exception, args);

        public void Debug(string message, params object[] args) => Write("Debug", message, null, args);

        public void Error(string message, params object[] args) => Write("Error", message, null, args);

        public void Error(string message, Exception exception, params object[] args) => Write("Error", message, exception, args);

        public void Fatal(string message, params object[] args) => Write("Fatal", message, null, args);

        public void Fatal(string message, Exception exception, params object[] args) => Write("Fatal", message, exception, args);

        public void Info(string message, params object[] args) => Write("Info", message, null, args);

        public void Verbose(string message, params object[] args) => Write("Verbose", message, null, args);

        public void Warning(string message, params object[] args) => Write("Warning", message, null, args);

        private static void Write(string level, string message, Exception exception, object[] args)
        {
            var text = args == null || args.Length == 0 ? message : string.Format(message, args);
            Console.WriteLine("{0:u} {1}: {2}{3}", DateTime.UtcNow, level, text, exception == null ? "" : Environment.NewLine + exception);
        }
    }
}

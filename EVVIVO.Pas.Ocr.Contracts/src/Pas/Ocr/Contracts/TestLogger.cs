/*
 * Implements the logger contract by writing each message, filled in from its arguments with
 * String.Format, to the console on its own line; all levels print the same way with no level
 * marker.
 */
using System;
using EVVIVO.Logging.Contracts;

namespace EVVIVO.Pas.Ocr.Contracts
{
    public class TestLogger : ILogger
    {
        #region ILogger implementation

        public void Always(string message, params object[] args)
        {
            // A placeholder such as {1} with fewer than two arguments makes String.Format throw
            // FormatException, and literal braces must be doubled as {{ }}.
            Console.WriteLine(String.Format(message, args));
        }

        public void Critical(string message, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        /// <summary>
        /// The exception argument is not written; only the formatted message reaches the console.
        /// </summary>
        public void Critical(string message, Exception exception, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        public void Debug(string message, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        public void Error(string message, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        /// <summary>
        /// As with Critical, the exception is dropped from the output.
        /// </summary>
        public void Error(string message, Exception exception, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        public void Fatal(string message, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        /// <summary>
        /// Only the message is printed; the exception is left out.
        /// </summary>
        public void Fatal(string message, Exception exception, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        public void Info(string message, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        public void Verbose(string message, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        public void Warning(string message, params object[] args)
        {
            Console.WriteLine(String.Format(message, args));
        }

        #endregion
    }
}

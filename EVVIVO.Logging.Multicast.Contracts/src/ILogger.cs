/*
 * Logging contract with six severities, each offering four overloads that take a log code plus a
 * message, a message with arguments, a MethodBase with arguments, or a payload dictionary. Two
 * further methods accept a new LoggingLevel and a synchronous flag.
 */
using System.Collections.Generic;
using System.Reflection;

namespace EVVIVO.Logging.Multicast.Contracts
{

 public interface ILogger
    {

        /// <summary>
        /// A call with only a code and a message binds to the two-argument overload below, because
        /// C# prefers the non-params form.
        /// </summary>
        void Always(int logCode, string message, params object[] args);

        void Always(int logCode, string message);

        void Always(int logCode, MethodBase methodBase, params object[] args);

        /// <summary>
        /// A bare null second argument is ambiguous among these overloads and will not compile, so
        /// cast it to one type.
        /// </summary>
        void Always(int logCode, IDictionary<string,object> payload);


        void Critical(int logCode, string message, params object[] args);

        void Critical(int logCode, string message);

        void Critical(int logCode, MethodBase methodBase, params object[] args);

        void Critical(int logCode, IDictionary<string,object> payload);

        void Error(int logCode, string message, params object[] args);

        void Error(int logCode, string message);

        void Error(int logCode, MethodBase methodBase, params object[] args);

        void Error(int logCode, IDictionary<string,object> payload);

        void Warning(int logCode, string message, params object[] args);

        void Warning(int logCode, string message);

        void Warning(int logCode, MethodBase methodBase, params object[] args);

        void Warning(int logCode, IDictionary<string,object> payload);


        void Informational(int logCode, string message, params object[] args);

        void Informational(int logCode, string message);

        void Informational(int logCode, MethodBase methodBase, params object[] args);

        void Informational(int logCode, IDictionary<string, object> payload);

        /// <summary>
        /// There are no Debug or Parameters methods, even though LoggingLevel defines both levels.
        /// </summary>
        void Verbose(int logCode, string message, params object[] args);

        void Verbose(int logCode, string message);

        void Verbose(int logCode, MethodBase methodBase, params object[] args);

        void Verbose(int logCode, IDictionary<string, object> payload);

        void AlterLoggingLevel(LoggingLevel newLevel);

        void AlterSynchronous(bool synchronous);


    }
}

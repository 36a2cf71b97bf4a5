using System;
using System.Collections.Generic;
using System.Reflection;

namespace EVVIVO.Logging.Multicast.Contracts
{
    public interface ILogEvent
    {
        DateTime TimeStamp { get; set; }

        Dictionary<string,object> Payload { get; set; }

        /// <summary>
        /// MethodBase of the frame the log message was created.
        /// </summary>
        MethodBase Method {get;set;}

        /// <summary>
        /// Machine Name the Log Event utilizes.
        /// </summary>
        string MachineName {get;set;}

        /// <summary>
        /// Message associated with the Log Event.
        /// </summary>
        string Message { get; set; }

        /// <summary>
        ///  ProcessName the Log Event utilizes.
        /// </summary>
        string ProcessName {get;set;}

        /// <summary>
        ///  ProcessId the Log Event utilizes.
        /// </summary>
        int ProcessId {get;set;}

        /// <summary>
        ///  The ThreadID of the Log Event.
        /// </summary>
        int ThreadId { get; set; }

        /// <summary>
        /// LogCode of the Log Event.
        /// </summary>
        int LogCode { get; set; }
    }
}

/*
 * Plain holder for one log record: its message, level, code and time, plus the machine, service
 * and cluster it came from, with no behavior.
 */
using System;

namespace Capture.Core.Data.Api.Configuration
{
    public class LogEntry
    {
        public int Id { get; set; }
        public string Message { get; set; }
        public DateTime EntryDate { get; set; }
        public string Level { get; set; }
        public string MachineName { get; set; }
        public string ServiceType { get; set; }
        public string ServiceName { get; set; }
        public int Code { get; set; }
        public string Cluster { get; set; }

    }

}

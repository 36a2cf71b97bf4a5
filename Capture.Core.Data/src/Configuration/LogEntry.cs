/*
 * A plain data holder implementing ILogEntry with no behavior. It carries a log message, its
 * level, timestamp and numeric code, and the machine, service and cluster it came from.
 */
using System;
using Capture.Core.Data.Contracts.Configuration;
namespace Capture.Core.Data.Configuration
{
    public class LogEntry : ILogEntry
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

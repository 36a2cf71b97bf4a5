/*
 * Describes one stored log record with an int id, message, entry date, level, int code, and its
 * machine, service type, service name and cluster.
 */
using System;

namespace Capture.Core.Data.Contracts.Configuration
{
    public interface ILogEntry
    {
        int Id { get; set; }
        string Message { get; set; }
        DateTime EntryDate { get; set; }
        string Level { get; set; }
        string MachineName { get; set; }
        string ServiceType { get; set; }
        string ServiceName { get; set; }
        int Code { get; set; }
        string Cluster { get; set; }
    }
}

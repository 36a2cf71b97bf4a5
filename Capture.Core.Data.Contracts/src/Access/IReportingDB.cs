/*
 * Declares only a settable connection string for the reporting database.
 */
namespace Capture.Core.Data.Contracts.Access {
    public interface IReportingDB {
        string ReportingDbConnectionString { get; set; }
    }
}

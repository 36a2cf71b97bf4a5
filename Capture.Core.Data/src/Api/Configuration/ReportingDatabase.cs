using Capture.Core.Data.Contracts.Configuration;
using System;
using ReportingDatabaseDto = Capture.Core.Data.Configuration.ReportingDatabase;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class ReportingDatabase
    {
        public string Server { get; set; }
        public string Instance { get; set; }
        public string Port { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int Id { get; set; }
        public string PostPendString { get; set; }

        public ReportingDatabase() { }

        internal ReportingDatabase(IReportingDatabase reportingDatabase)
        {
            Replace(reportingDatabase, this);
        }

        internal static void Replace(IReportingDatabase reportingDatabase, ReportingDatabase oldDatabase)
        {
            oldDatabase.Server = reportingDatabase.Server;
            oldDatabase.Instance = reportingDatabase.Instance;
            oldDatabase.Port = reportingDatabase.Port;
            oldDatabase.Name = reportingDatabase.Name;
            oldDatabase.UserName = reportingDatabase.UserName;
            oldDatabase.Password = reportingDatabase.Password;
            oldDatabase.Id = reportingDatabase.ID;
            oldDatabase.PostPendString = reportingDatabase.DbPostPend;
        }

        public static implicit operator ReportingDatabase(ReportingDatabaseDto reportingDatabase)
        {
            return new ReportingDatabase(reportingDatabase);
        }
    }
}

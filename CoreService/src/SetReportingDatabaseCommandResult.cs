using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by SetReportingDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(SetReportingDatabaseCommandResult))]
    public class SetReportingDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      ReportingDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.SetReportingDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="SetReportingDatabase">operation result</param>
        public SetReportingDatabaseCommandResult(DataOperationResult<
		      ReportingDatabase> SetReportingDatabase)
        {
            OperationResult = SetReportingDatabase;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetReportingDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetReportingDatabaseCommandResult))]
    public class GetReportingDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      ReportingDatabase[]> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetReportingDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetReportingDatabase">operation result</param>
        public GetReportingDatabaseCommandResult(DataOperationResult<
		      ReportingDatabase[]> GetReportingDatabase)
        {
            OperationResult = GetReportingDatabase;
        }
    }
}

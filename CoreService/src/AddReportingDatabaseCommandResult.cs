using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddReportingDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddReportingDatabaseCommandResult))]
    public class AddReportingDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      ReportingDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddReportingDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddReportingDatabase">operation result</param>
        public AddReportingDatabaseCommandResult(DataOperationResult<
		      ReportingDatabase> AddReportingDatabase)
        {
            OperationResult = AddReportingDatabase;
        }
    }
}

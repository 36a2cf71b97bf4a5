using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by UpdateReportingDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(UpdateReportingDatabaseCommandResult))]
    public class UpdateReportingDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.UpdateReportingDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="UpdateReportingDatabase">operation result</param>
        public UpdateReportingDatabaseCommandResult(DataOperationResult<bool> UpdateReportingDatabase)
        {
            OperationResult = UpdateReportingDatabase;
        }
    }
}

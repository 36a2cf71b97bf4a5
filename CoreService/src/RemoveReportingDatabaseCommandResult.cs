using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by RemoveReportingDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(RemoveReportingDatabaseCommandResult))]
    public class RemoveReportingDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.RemoveReportingDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="RemoveReportingDatabase">operation result</param>
        public RemoveReportingDatabaseCommandResult(DataOperationResult<bool> RemoveReportingDatabase)
        {
            OperationResult = RemoveReportingDatabase;
        }
    }
}

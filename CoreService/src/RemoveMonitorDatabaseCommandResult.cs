using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by RemoveMonitorDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(RemoveMonitorDatabaseCommandResult))]
    public class RemoveMonitorDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      MonitorDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.RemoveMonitorDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="RemoveMonitorDatabase">operation result</param>
        public RemoveMonitorDatabaseCommandResult(DataOperationResult<
		      MonitorDatabase> RemoveMonitorDatabase)
        {
            OperationResult = RemoveMonitorDatabase;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by SetMonitorDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(SetMonitorDatabaseCommandResult))]
    public class SetMonitorDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      MonitorDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.SetMonitorDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="SetMonitorDatabase">operation result</param>
        public SetMonitorDatabaseCommandResult(DataOperationResult<
		      MonitorDatabase> SetMonitorDatabase)
        {
            OperationResult = SetMonitorDatabase;
        }
    }
}

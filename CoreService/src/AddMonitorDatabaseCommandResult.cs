using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddMonitorDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddMonitorDatabaseCommandResult))]
    public class AddMonitorDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      MonitorDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddMonitorDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddMonitorDatabase">operation result</param>
        public AddMonitorDatabaseCommandResult(DataOperationResult<
		      MonitorDatabase> AddMonitorDatabase)
        {
            OperationResult = AddMonitorDatabase;
        }
    }
}

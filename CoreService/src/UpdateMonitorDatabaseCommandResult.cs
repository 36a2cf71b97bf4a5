using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by UpdateMonitorDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(UpdateMonitorDatabaseCommandResult))]
    public class UpdateMonitorDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      MonitorDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.UpdateMonitorDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="UpdateMonitorDatabase">operation result</param>
        public UpdateMonitorDatabaseCommandResult(DataOperationResult<
		      MonitorDatabase> UpdateMonitorDatabase)
        {
            OperationResult = UpdateMonitorDatabase;
        }
    }
}

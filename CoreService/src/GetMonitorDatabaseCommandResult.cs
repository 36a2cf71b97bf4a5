using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetMonitorDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetMonitorDatabaseCommandResult))]
    public class GetMonitorDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      MonitorDatabase[]> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetMonitorDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetMonitorDatabase">operation result</param>
        public GetMonitorDatabaseCommandResult(DataOperationResult<
		      MonitorDatabase[]> GetMonitorDatabase)
        {
            OperationResult = GetMonitorDatabase;
        }
    }
}

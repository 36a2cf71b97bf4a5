using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by NewMonitorDatabaseAtomicValues function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(NewMonitorDatabaseAtomicValuesCommandResult))]
    public class NewMonitorDatabaseAtomicValuesCommandResult : ICommandResult
    {
        public DataOperationResult<
		      MonitorDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.NewMonitorDatabaseAtomicValues;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="NewMonitorDatabaseAtomicValues">operation result</param>
        public NewMonitorDatabaseAtomicValuesCommandResult(DataOperationResult<
		      MonitorDatabase> NewMonitorDatabaseAtomicValues)
        {
            OperationResult = NewMonitorDatabaseAtomicValues;
        }
    }
}

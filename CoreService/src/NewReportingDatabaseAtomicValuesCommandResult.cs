/*
 * Pairs a DataOperationResult holding a ReportingDatabase with the fixed tag
 * CommandName.NewReportingDatabaseAtomicValues, and marks the class serializable so the pair can
 * be handed back as one ICommandResult.
 */
using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by NewReportingDatabaseAtomicValues function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(NewReportingDatabaseAtomicValuesCommandResult))]
    public class NewReportingDatabaseAtomicValuesCommandResult : ICommandResult
    {
        public DataOperationResult<
		      ReportingDatabase> OperationResult;
		        
        /// <summary>
        /// Explicit implementation, so Command is reachable only through an ICommandResult
        /// reference; its setter can overwrite the default tag.
        /// </summary>
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.NewReportingDatabaseAtomicValues;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="NewReportingDatabaseAtomicValues">operation result</param>
        public NewReportingDatabaseAtomicValuesCommandResult(DataOperationResult<
		      ReportingDatabase> NewReportingDatabaseAtomicValues)
        {
            // Stored as given, without a null check.
            OperationResult = NewReportingDatabaseAtomicValues;
        }
    }
}

using Capture.Core.Data.Configuration.Databases;
using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetDatabaseInformation function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetDatabaseInformationCommandResult))]
    public class GetDatabaseInformationCommandResult : ICommandResult
    {
        public DataOperationResult<
		      DatabaseInformation[]> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetDatabaseInformation;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetDatabaseInformation">operation result</param>
        public GetDatabaseInformationCommandResult(DataOperationResult<
		      DatabaseInformation[]> GetDatabaseInformation)
        {
            OperationResult = GetDatabaseInformation;
        }
    }
}

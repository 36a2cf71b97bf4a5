using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by StartServiceEndpointEndpointSet function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(StartServiceEndpointEndpointSetCommandResult))]
    public class StartServiceEndpointEndpointSetCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.StartServiceEndpointEndpointSet;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="StartServiceEndpointEndpointSet">operation result</param>
        public StartServiceEndpointEndpointSetCommandResult(DataOperationResult<bool> StartServiceEndpointEndpointSet)
        {
            OperationResult = StartServiceEndpointEndpointSet;
        }
    }
}

/*
 * Pairs a DataOperationResult carrying a bool with the fixed tag
 * CommandName.StartServiceEndpointEndpointExplicitCredentials, in a serializable class returned as
 * one ICommandResult.
 */
using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by StartServiceEndpointEndpointExplicitCredentials function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(StartServiceEndpointEndpointExplicitCredentialsCommandResult))]
    public class StartServiceEndpointEndpointExplicitCredentialsCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        /// <summary>
        /// Explicit implementation, so Command is reachable only through an ICommandResult
        /// reference; the setter writes the same backing field that the initializer fills.
        /// </summary>
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.StartServiceEndpointEndpointExplicitCredentials;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="StartServiceEndpointEndpointExplicitCredentials">operation result</param>
        public StartServiceEndpointEndpointExplicitCredentialsCommandResult(DataOperationResult<bool> StartServiceEndpointEndpointExplicitCredentials)
        {
            // The reference is kept as passed; a null argument leaves the field null.
            OperationResult = StartServiceEndpointEndpointExplicitCredentials;
        }
    }
}

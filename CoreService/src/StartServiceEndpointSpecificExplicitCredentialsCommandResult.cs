/*
 * Carries a DataOperationResult of bool tagged with
 * CommandName.StartServiceEndpointSpecificExplicitCredentials, serializable and exposed as an
 * ICommandResult so both values travel together.
 */
using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by StartServiceEndpointSpecificExplicitCredentials function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(StartServiceEndpointSpecificExplicitCredentialsCommandResult))]
    public class StartServiceEndpointSpecificExplicitCredentialsCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        /// <summary>
        /// The field initializer sets the tag before the constructor body runs, so every instance
        /// starts with this name unless it is changed through ICommandResult.
        /// </summary>
        private CommandName _command = CommandName.StartServiceEndpointSpecificExplicitCredentials;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="StartServiceEndpointSpecificExplicitCredentials">operation result</param>
        public StartServiceEndpointSpecificExplicitCredentialsCommandResult(DataOperationResult<bool> StartServiceEndpointSpecificExplicitCredentials)
        {
            // No null check: the argument is stored unchanged.
            OperationResult = StartServiceEndpointSpecificExplicitCredentials;
        }
    }
}

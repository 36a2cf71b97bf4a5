using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by UninstallServiceEndpointExplicitCredentials function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(UninstallServiceEndpointExplicitCredentialsCommandResult))]
    public class UninstallServiceEndpointExplicitCredentialsCommandResult : ICommandResult
    {
        public OperationResult OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.UninstallServiceEndpointExplicitCredentials;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="UninstallServiceEndpointExplicitCredentials">operation result</param>
        public UninstallServiceEndpointExplicitCredentialsCommandResult(OperationResult UninstallServiceEndpointExplicitCredentials)
        {
            OperationResult = UninstallServiceEndpointExplicitCredentials;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by UninstallServiceEndpointCredentialObject function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(UninstallServiceEndpointCredentialObjectCommandResult))]
    public class UninstallServiceEndpointCredentialObjectCommandResult : ICommandResult
    {
        public OperationResult OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.UninstallServiceEndpointCredentialObject;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="UninstallServiceEndpointCredentialObject">operation result</param>
        public UninstallServiceEndpointCredentialObjectCommandResult(OperationResult UninstallServiceEndpointCredentialObject)
        {
            OperationResult = UninstallServiceEndpointCredentialObject;
        }
    }
}

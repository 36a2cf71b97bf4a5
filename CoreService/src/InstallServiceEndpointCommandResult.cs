using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by InstallServiceEndpoint function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(InstallServiceEndpointCommandResult))]
    public class InstallServiceEndpointCommandResult : ICommandResult
    {
        public DataOperationResult<System.Guid> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.InstallServiceEndpoint;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="InstallServiceEndpoint">operation result</param>
        public InstallServiceEndpointCommandResult(DataOperationResult<System.Guid> InstallServiceEndpoint)
        {
            OperationResult = InstallServiceEndpoint;
        }
    }
}

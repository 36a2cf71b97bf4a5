using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by SetServiceEndpoint function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(SetServiceEndpointCommandResult))]
    public class SetServiceEndpointCommandResult : ICommandResult
    {
        public DataOperationResult<ServiceEndpoint> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.SetServiceEndpoint;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="SetServiceEndpoint">operation result</param>
        public SetServiceEndpointCommandResult(DataOperationResult<ServiceEndpoint> SetServiceEndpoint)
        {
            OperationResult = SetServiceEndpoint;
        }
    }
}

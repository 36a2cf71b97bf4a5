using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetServiceEndpoint function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetServiceEndpointCommandResult))]
    public class GetServiceEndpointCommandResult : ICommandResult
    {
        public DataOperationResult<
		      ServiceEndpoint[]> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetServiceEndpoint;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetServiceEndpoint">operation result</param>
        public GetServiceEndpointCommandResult(DataOperationResult<
		      ServiceEndpoint[]> GetServiceEndpoint)
        {
            OperationResult = GetServiceEndpoint;
        }
    }
}

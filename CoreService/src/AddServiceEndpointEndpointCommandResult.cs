using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddServiceEndpointEndpoint function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddServiceEndpointEndpointCommandResult))]
    public class AddServiceEndpointEndpointCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddServiceEndpointEndpoint;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddServiceEndpointEndpoint">operation result</param>
        public AddServiceEndpointEndpointCommandResult(DataOperationResult<bool> AddServiceEndpointEndpoint)
        {
            OperationResult = AddServiceEndpointEndpoint;
        }
    }
}

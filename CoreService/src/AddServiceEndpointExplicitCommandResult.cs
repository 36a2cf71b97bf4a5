using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddServiceEndpointExplicit function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddServiceEndpointExplicitCommandResult))]
    public class AddServiceEndpointExplicitCommandResult : ICommandResult
    {
        public DataOperationResult<ServiceEndpoint> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddServiceEndpointExplicit;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddServiceEndpointExplicit">operation result</param>
        public AddServiceEndpointExplicitCommandResult(DataOperationResult<ServiceEndpoint> AddServiceEndpointExplicit)
        {
            OperationResult = AddServiceEndpointExplicit;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetRole function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetRoleCommandResult))]
    public class GetRoleCommandResult : ICommandResult
    {
        public DataOperationResult<
		      Role[]> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetRole;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetRole">operation result</param>
        public GetRoleCommandResult(DataOperationResult<
		      Role[]> GetRole)
        {
            OperationResult = GetRole;
        }
    }
}

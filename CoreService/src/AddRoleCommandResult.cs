using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddRole function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddRoleCommandResult))]
    public class AddRoleCommandResult : ICommandResult
    {
        public DataOperationResult<Role> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddRole;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddRole">operation result</param>
        public AddRoleCommandResult(DataOperationResult<Role> AddRole)
        {
            OperationResult = AddRole;
        }
    }
}

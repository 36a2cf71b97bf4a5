using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by SetRole function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(SetRoleCommandResult))]
    public class SetRoleCommandResult : ICommandResult
    {
        public DataOperationResult<Role> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.SetRole;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="SetRole">operation result</param>
        public SetRoleCommandResult(DataOperationResult<Role> SetRole)
        {
            OperationResult = SetRole;
        }
    }
}

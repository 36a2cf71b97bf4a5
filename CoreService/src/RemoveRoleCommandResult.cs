using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by RemoveRole function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(RemoveRoleCommandResult))]
    public class RemoveRoleCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.RemoveRole;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="RemoveRole">operation result</param>
        public RemoveRoleCommandResult(DataOperationResult<bool> RemoveRole)
        {
            OperationResult = RemoveRole;
        }
    }
}

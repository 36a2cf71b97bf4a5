using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by RemoveCachePath function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(RemoveCachePathCommandResult))]
    public class RemoveCachePathCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.RemoveCachePath;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="RemoveCachePath">operation result</param>
        public RemoveCachePathCommandResult(DataOperationResult<bool> RemoveCachePath)
        {
            OperationResult = RemoveCachePath;
        }
    }
}

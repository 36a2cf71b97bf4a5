using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by SetCachePath function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(SetCachePathCommandResult))]
    public class SetCachePathCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.SetCachePath;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="SetCachePath">operation result</param>
        public SetCachePathCommandResult(DataOperationResult<bool> SetCachePath)
        {
            OperationResult = SetCachePath;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by RemoveCachePathTemp function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(RemoveCachePathTempCommandResult))]
    public class RemoveCachePathTempCommandResult : ICommandResult
    {
        public OperationResult OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.RemoveCachePathTemp;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="RemoveCachePathTemp">operation result</param>
        public RemoveCachePathTempCommandResult(OperationResult RemoveCachePathTemp)
        {
            OperationResult = RemoveCachePathTemp;
        }
    }
}

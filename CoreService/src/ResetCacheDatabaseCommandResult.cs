using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by ResetCacheDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(ResetCacheDatabaseCommandResult))]
    public class ResetCacheDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<bool> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.ResetCacheDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="ResetCacheDatabase">operation result</param>
        public ResetCacheDatabaseCommandResult(DataOperationResult<bool> ResetCacheDatabase)
        {
            OperationResult = ResetCacheDatabase;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by SetCacheDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(SetCacheDatabaseCommandResult))]
    public class SetCacheDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CacheDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.SetCacheDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="SetCacheDatabase">operation result</param>
        public SetCacheDatabaseCommandResult(DataOperationResult<
		      CacheDatabase> SetCacheDatabase)
        {
            OperationResult = SetCacheDatabase;
        }
    }
}

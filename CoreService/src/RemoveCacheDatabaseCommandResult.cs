using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by RemoveCacheDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(RemoveCacheDatabaseCommandResult))]
    public class RemoveCacheDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CacheDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.RemoveCacheDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="RemoveCacheDatabase">operation result</param>
        public RemoveCacheDatabaseCommandResult(DataOperationResult<
		      CacheDatabase> RemoveCacheDatabase)
        {
            OperationResult = RemoveCacheDatabase;
        }
    }
}

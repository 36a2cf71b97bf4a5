using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by UpdateCacheDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(UpdateCacheDatabaseCommandResult))]
    public class UpdateCacheDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CacheDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.UpdateCacheDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="UpdateCacheDatabase">operation result</param>
        public UpdateCacheDatabaseCommandResult(DataOperationResult<
		      CacheDatabase> UpdateCacheDatabase)
        {
            OperationResult = UpdateCacheDatabase;
        }
    }
}

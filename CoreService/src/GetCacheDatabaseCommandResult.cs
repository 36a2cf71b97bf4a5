using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetCacheDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetCacheDatabaseCommandResult))]
    public class GetCacheDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CacheDatabase[]> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetCacheDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetCacheDatabase">operation result</param>
        public GetCacheDatabaseCommandResult(DataOperationResult<
		      CacheDatabase[]> GetCacheDatabase)
        {
            OperationResult = GetCacheDatabase;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddCacheDatabase function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddCacheDatabaseCommandResult))]
    public class AddCacheDatabaseCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CacheDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddCacheDatabase;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddCacheDatabase">operation result</param>
        public AddCacheDatabaseCommandResult(DataOperationResult<
		      CacheDatabase> AddCacheDatabase)
        {
            OperationResult = AddCacheDatabase;
        }
    }
}

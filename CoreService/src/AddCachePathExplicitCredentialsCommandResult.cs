using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddCachePathExplicitCredentials function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddCachePathExplicitCredentialsCommandResult))]
    public class AddCachePathExplicitCredentialsCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CachePath> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddCachePathExplicitCredentials;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddCachePathExplicitCredentials">operation result</param>
        public AddCachePathExplicitCredentialsCommandResult(DataOperationResult<
		      CachePath> AddCachePathExplicitCredentials)
        {
            OperationResult = AddCachePathExplicitCredentials;
        }
    }
}

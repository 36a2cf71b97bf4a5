using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by AddCachePathCredentialObject function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(AddCachePathCredentialObjectCommandResult))]
    public class AddCachePathCredentialObjectCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CachePath> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.AddCachePathCredentialObject;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="AddCachePathCredentialObject">operation result</param>
        public AddCachePathCredentialObjectCommandResult(DataOperationResult<
		      CachePath> AddCachePathCredentialObject)
        {
            OperationResult = AddCachePathCredentialObject;
        }
    }
}

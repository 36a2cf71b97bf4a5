using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetCachePath function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetCachePathCommandResult))]
    public class GetCachePathCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CachePath[]> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetCachePath;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetCachePath">operation result</param>
        public GetCachePathCommandResult(DataOperationResult<
		      CachePath[]> GetCachePath)
        {
            OperationResult = GetCachePath;
        }
    }
}

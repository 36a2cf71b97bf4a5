using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetCachePathTemp function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetCachePathTempCommandResult))]
    public class GetCachePathTempCommandResult : ICommandResult
    {
        public DataOperationResult<string> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetCachePathTemp;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetCachePathTemp">operation result</param>
        public GetCachePathTempCommandResult(DataOperationResult<string> GetCachePathTemp)
        {
            OperationResult = GetCachePathTemp;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by NewCacheDatabaseAtomicValues function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(NewCacheDatabaseAtomicValuesCommandResult))]
    public class NewCacheDatabaseAtomicValuesCommandResult : ICommandResult
    {
        public DataOperationResult<
		      CacheDatabase> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.NewCacheDatabaseAtomicValues;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="NewCacheDatabaseAtomicValues">operation result</param>
        public NewCacheDatabaseAtomicValuesCommandResult(DataOperationResult<
		      CacheDatabase> NewCacheDatabaseAtomicValues)
        {
            OperationResult = NewCacheDatabaseAtomicValues;
        }
    }
}

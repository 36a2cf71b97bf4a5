using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by StopBatch function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(StopBatchCommandResult))]
    public class StopBatchCommandResult : ICommandResult
    {
        public OperationResult OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.StopBatch;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="StopBatch">operation result</param>
        public StopBatchCommandResult(OperationResult StopBatch)
        {
            OperationResult = StopBatch;
        }
    }
}

using CoreServiceTypes;
using CoreServiceTypes.Common;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by DownloadBatch function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(DownloadBatchCommandResult))]
    public class DownloadBatchCommandResult : ICommandResult
    {
        public DataOperationResult<byte[]> OperationResult;

        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.DownloadBatch;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="DownloadBatch">operation result</param>
        public DownloadBatchCommandResult(DataOperationResult<byte[]> DownloadBatch)
        {
            OperationResult = DownloadBatch;
        }
    }
}

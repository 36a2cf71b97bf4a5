/*
 * Fetches a batch from the manual queue for a user and wraps the data-layer batch in the API Batch
 * type. It marks that batch writable and logs both a lock change and a status change. Failures
 * come back as messages in a DataOperationResult rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Capture.Core.Data;
using Capture.Core.Data.Api;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.WorkItems;
using Capture.Core.Utility;
using CoreServiceTypes.Common;
using EVVIVO.Logging.Multicast.Contracts;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;
using BatchMetadataLogic = Capture.Core.Data.WorkItems.BatchMetadataLogic;
using DocumentLogic = Capture.Core.Data.WorkItems.DocumentLogic;
using DocumentMetadataLogic = Capture.Core.Data.WorkItems.DocumentMetadataLogic;
using OperationResult = CoreServiceTypes.Common.OperationResult;
using PageLogic = Capture.Core.Data.WorkItems.PageLogic;
using PageMetadataLogic = Capture.Core.Data.WorkItems.PageMetadataLogic;
using WorkItemUtility = Capture.Core.Data.WorkItems.WorkItemUtility;

namespace CoreService
{
    public partial class CoreService
    {
        #region Methods

        #region Manual Queue

        /// <summary>
		/// Gets the manual batch.
		/// </summary>
		/// <param name="batchId">The batch identifier.</param>
		/// <param name="userToken">The user token.</param>
		/// <returns></returns>
		public DataOperationResult<Batch> TryGetManualBatch(Guid batchId, string userToken)
        {
            Guid threadId = Guid.NewGuid();
            LogWebServiceCall(threadId, batchId, MethodBase.GetCurrentMethod().Name, batchId, userToken);
            userToken.ToLower();

            DataOperationResult<Batch> res = new DataOperationResult<Batch>();

            try
            {
                // TryGetManualItem returns a general item, which is cast to the data-layer batch.
                // An item of another type throws InvalidCastException, and the catch reports it. A
                // null result leaves Data null and takes the error branch.
                var batchDb = (Capture.Core.Data.WorkItems.Batch)Cluster.TryGetManualItem(batchId, true, userToken);
                Batch batch = batchDb != null ? new Batch(batchDb) : null;

                res.Data = batch;

                if (res.Data != null)
                {
                    // Set Read Only = false => returned item in batch is the same as from create method, otherwise it is read only.
                    res.Data._ReadOnly = false;

                    EventSources.LogBatchLockChange(Codes.Core_CoreService_LockBatch, batch.Id, userToken);

                    // Log the status change as this batch item has moved from Manual to Processing Queue.
                    string newDbName = Cluster.CoreDB != null ? Cluster.CoreDB.Id : "";

                    // Missing collections count as 0, and a missing activity or activity process
                    // is logged with a null id and an empty name. The database id is empty when
                    // Cluster has no CoreDB. Example: a batch with null Documents and three pages
                    // logs 0 documents and 3 pages.
                    EventSources.LogWorkItemStatusChange(Codes.Core_CoreService_ManualEventStarted,
                        batch.Id,
                        batchDb.Status,
                        newDbName,
                        null,
                        batchDb.Documents == null ? 0 : batchDb.Documents.Count(),
                        null,
                        userToken,
                        batchDb.AllPages == null ? 0 : batchDb.AllPages.Count(),
                        batch.Activity?.Id,
                        batch.Activity == null ? "" : batch.Activity.Name,
                        batch.ActivityProcess?.Id,
                        batch.ActivityProcess == null ? "" : batch.ActivityProcess.Name);
                }
                else
                {
                    // This branch is reached when no manual item was returned for this id and
                    // token; Data stays null.
                    res.ResultMessages.Add(LogError(threadId, new OperationResultMessage() { MessageRaw = "Failed to get Manual Queue Batch.", State = OperationResultState.Error }));
                }
            }
            catch (Exception ex)
            {
                // Any exception adds a summary and the full exception text, including one thrown
                // by the logging calls after Data was set, so Data may already hold the batch.
                res.ResultMessages.Add(LogException(threadId, new OperationResultMessage()
                {
                    MessageRaw = "Failed to get Manual Queue Batch.",
                    State = OperationResultState.Systemfailure
                }));

                res.ResultMessages.Add(LogException(threadId, new OperationResultMessage()
                {
                    MessageRaw = ex.ToString(),
                    State = OperationResultState.Systemfailure
                }));
            }

            return res;
        }
        #endregion 

        #endregion
    }
}

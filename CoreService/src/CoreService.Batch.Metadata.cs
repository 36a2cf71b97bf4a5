/*
 * Removes metadata keys from a document or a batch and sets key/value metadata on a page, each
 * only under the caller's lock on the batch. Every method follows the same path: it logs the call
 * under a fresh correlation id, rejects a null batch and compares the batch's locked user token
 * with the caller's token. It then applies the change key by key through the metadata logic
 * classes and turns any exception into two system-failure messages, a summary and the full
 * exception text. Overloads that take a batch id load the batch through
 * WorkItemUtility.EnsureBatch, save it with BatchLogic.Save after the changes and log a structural
 * change. Overloads that take a Batch object only change that object and leave persistence to the
 * caller. Failures are returned in the OperationResult rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Capture.Core.Data;
using Capture.Core.Data.Api;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.WorkItems;
using CoreServiceTypes.Common;
using EVVIVO.Logging.Multicast.Contracts;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;
using BatchLogic = Capture.Core.Data.WorkItems.BatchLogic;
using BatchMetadataLogic = Capture.Core.Data.WorkItems.BatchMetadataLogic;
using DocumentLogic = Capture.Core.Data.WorkItems.DocumentLogic;
using DocumentMetadataLogic = Capture.Core.Data.WorkItems.DocumentMetadataLogic;
using OperationResult = CoreServiceTypes.Common.OperationResult;
using PageMetadataLogic = Capture.Core.Data.WorkItems.PageMetadataLogic;
using WorkItemUtility = Capture.Core.Data.WorkItems.WorkItemUtility;

namespace CoreService
{
    public partial class CoreService
    {
        /// <summary>
        /// Removes specified keys from document metadata.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="classKey">The class key.</param>
        /// <param name="keys">The keys.</param>
        /// <param name="userToken">The user token.</param>
        /// <returns></returns>
        public OperationResult RemoveDocumentMetadata(Batch batch, Guid documentId, string classKey, List<string> keys, string userToken = null)
        {
            // The id is passed to every log call below, so the entry log, error messages and
            // exception messages of one invocation can be matched up.
            var threadId = Guid.NewGuid();
            // When the batch is null this logs Guid.Empty and a null batch id, so the call is
            // still recorded before the null check rejects it.
            LogWebServiceCall(threadId, batch?.Id ?? Guid.Empty, MethodBase.GetCurrentMethod().Name, batch?.Id, documentId, GetStringFromList(keys), userToken);
            var response = new OperationResult();

            if (batch != null)
            {
                try
                {
                    // The lock check ignores case and culture; string.Compare treats two nulls as
                    // equal, so a null userToken passes when the batch has no locked token either.
                    // On a mismatch nothing changes and only an error message is added.
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        foreach (var key in keys)
                        {
                            // The document is fetched again for each key, and the first entry of
                            // the payload is used. If the payload is empty, First throws and the
                            // catch reports a system failure, and keys removed in earlier
                            // iterations stay removed.
                            DocumentMetadataLogic.Remove(Cluster, DocumentLogic.Get(Cluster, batch, documentId).Payload.First(), classKey, key);
                        }
                    }
                    else
                    {
                        response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the lookup or from a single Remove ends the loop, and the
                    // caller gets a summary message followed by the full exception text.
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata.", State = OperationResultState.Systemfailure }));
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Systemfailure }));
                }
            }
            else
            {
                // A null batch is reported as an error instead of throwing, and no metadata is
                // touched.
                response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }

            return response;
        }

        /// <summary>
        /// Removes specified keys from batch metadata
        /// </summary>
        /// <param name="batchId">The batch identifier.</param>
        /// <param name="classKey">The class key.</param>
        /// <param name="keys">The keys.</param>
        /// <param name="userToken">The user token.</param>
        /// <returns></returns>
        public OperationResult RemoveBatchMetadata(Guid batchId, string classKey, List<string> keys, string userToken = null)
        {
            var threadId = Guid.NewGuid();
            LogWebServiceCall(threadId, batchId, MethodBase.GetCurrentMethod().Name, batchId, GetStringFromList(keys), userToken);
            var response = new OperationResult();
            // EnsureBatch resolves the id for this token; a null result takes the error branch
            // below instead of throwing.
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);

            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        foreach (var key in keys)
                        {
                            // Each key is removed separately under the same class key, so a key
                            // listed twice leads to two Remove calls.
                            BatchMetadataLogic.Remove(Cluster, batch, null, classKey, key);
                        }
                        // The batch is saved once, after all keys are processed. An exception in
                        // the loop skips the save, so the batch is persisted only when every
                        // removal succeeded.
                        BatchLogic.Save(Cluster, batch);
                    }
                    else
                    {
                        // Besides adding the message, this overload sets the overall response
                        // state to Error.
                        response.State = OperationResultState.Error;
                        response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = "Failed to save Batch Metadata.", State = OperationResultState.Systemfailure }));
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Systemfailure }));
                }

                // This runs after the try/catch, so the structural change is logged whether the
                // removal succeeded, failed the lock check or threw.
                LogStructuralChanges(batchId, null, null, null, null, Codes.Core_CoreService_RemoveBatchMetadata, userToken);
            }
            else
            {
                response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "Failed to save Batch Metadata. Batch does exist in memory.", State = OperationResultState.Error }));
            }

            return response;
        }

        /// <summary>
        /// Removes specified keys from batch metdata.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="classKey">The class key.</param>
        /// <param name="keys">The keys.</param>
        /// <param name="userToken">The user token.</param>
        /// <returns></returns>
        public OperationResult RemoveBatchMetadata(Batch batch, string classKey, List<string> keys, string userToken = null)
        {
            var threadId = Guid.NewGuid();
            LogWebServiceCall(threadId, batch?.Id ?? Guid.Empty, MethodBase.GetCurrentMethod().Name, batch?.Id, GetStringFromList(keys), userToken);
            var response = new OperationResult();

            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        foreach (var key in keys)
                        {
                            // Removals apply only to the batch object passed in; if one key
                            // throws, the keys before it remain removed on that object.
                            BatchMetadataLogic.Remove(Cluster, batch, null, classKey, key);
                        }
                    }
                    else
                    {
                        response.State = OperationResultState.Error;
                        response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = "Failed to save Batch Metadata.", State = OperationResultState.Systemfailure }));
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Systemfailure }));
                }
            }
            else
            {
                response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "Failed to save Batch Metadata. Batch does exist in memory.", State = OperationResultState.Error }));
            }

            return response;
        }

        /// <summary>
        /// Sets metadata on a page.
        /// </summary>
        /// <param name="batchId">The batch identifier.</param>
        /// <param name="pageId">The page identifier.</param>
        /// <param name="classKey">The class key.</param>
        /// <param name="metaData">The meta data.</param>
        /// <param name="userToken">The user token.</param>
        /// <returns></returns>
        public OperationResult SetPageMetadata(Guid batchId, Guid pageId, string classKey, Dictionary<string, string> metaData, string userToken = null)
        {
            var threadId = Guid.NewGuid();
            LogWebServiceCall(threadId, batchId, MethodBase.GetCurrentMethod().Name, batchId, pageId, GetStringFromDictionary(metaData), userToken);
            var response = new OperationResult();
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);

            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // The page is found by searching every document for the page id. Single
                        // throws if no document, or more than one document, contains that id. The
                        // second Single throws if the id appears twice within that document. The
                        // catch reports each of these as a system failure. Example: a page id
                        // present in both documents A and B fails before any metadata is set.
                        var page = batch.Documents.Single(d => d.Pages.Any(p => p.Id == pageId)).Pages.Single(p => p.Id == pageId);
                        foreach (var pair in metaData)
                        {
                            // Each dictionary entry becomes one Set call under classKey, and a
                            // Dictionary holds each key only once.
                            PageMetadataLogic.Set(Cluster, page, classKey, pair.Key, pair.Value);
                        }

                        // The save follows all Set calls, so a failing Set leaves the batch
                        // unsaved.
                        BatchLogic.Save(Cluster, batch);
                    }
                    else
                    {
                        response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata.", State = OperationResultState.Systemfailure }));
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Systemfailure }));
                }

                // This is logged with the page id and outside the try, so it happens even when the
                // lock check failed or an exception was caught.
                LogStructuralChanges(batchId, null, null, pageId, null, Codes.Core_CoreService_SetPageMetadata, userToken);
            }
            else
            {
                response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }

            return response;
        }

        /// <summary>
        /// Sets metadata on a page.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="pageId">The page identifier.</param>
        /// <param name="classKey">The class key.</param>
        /// <param name="metaData">The meta data.</param>
        /// <param name="userToken">The user token.</param>
        /// <returns></returns>
        public OperationResult SetPageMetadata(Batch batch, Guid pageId, string classKey, Dictionary<string, string> metaData, string userToken = null)
        {
            var threadId = Guid.NewGuid();
            LogWebServiceCall(threadId, batch?.Id ?? Guid.Empty, MethodBase.GetCurrentMethod().Name, batch?.Id, pageId, GetStringFromDictionary(metaData), userToken);
            var response = new OperationResult();

            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // The lookup is the same as in the id-based overload, but the page is
                        // changed only in the supplied batch object, which this method does not
                        // save.
                        var page = batch.Documents.Single(d => d.Pages.Any(p => p.Id == pageId)).Pages.Single(p => p.Id == pageId);
                        foreach (var pair in metaData)
                        {
                            PageMetadataLogic.Set(Cluster, page, classKey, pair.Key, pair.Value);
                        }
                    }
                    else
                    {
                        response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata.", State = OperationResultState.Systemfailure }));
                    response.ResultMessages.Add(LogException(threadId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Systemfailure }));
                }
            }
            else
            {
                response.ResultMessages.Add(LogError(threadId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }

            return response;
        }
    }
}

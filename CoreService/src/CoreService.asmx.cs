/*
 * Sets or removes metadata on batches, documents and pages, allowing each change only when the
 * caller's token matches the batch's lock holder. Every method creates a correlation id, logs the
 * call, checks the lock, and then hands each key to the batch, document or page metadata logic.
 * Failures are added as messages to the returned OperationResult rather than thrown. The overloads
 * that take a Guid load the batch with WorkItemUtility.EnsureBatch, save it with BatchLogic.Save
 * and log a structural change. The overloads that take a Batch object change it in place and never
 * save it, so the caller owns persisting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using Capture.Core.Data;
using Capture.Core.Data.Api;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.WorkItems;
using Capture.Core.Utility;
using CoreServiceTypes.Common;
using CoreService;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.WorkItems;
using Page = Capture.Core.Data.Api.WorkItems.Page;
using System.Runtime.Caching;
using System.ServiceModel;
using CoreServiceTypes;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;

namespace CoreService
{
    public partial class CoreService : ICoreService
    {
         /// <summary>
         /// Writes each metaData pair as batch-level metadata under classKey on the given in-memory
         /// batch, with no save.
         /// </summary>
         public OperationResult SetBatchMetadata(Batch batch, string classKey, Dictionary<string, string> metaData, string userToken = null)
        {
            // The same correlation id is passed to the call log and to every error or exception
            // log, so they can be matched up later.
            Guid correlationId = Guid.NewGuid();
            // A null batch is logged with Guid.Empty so the call is still recorded before the null
            // check below rejects it.
            Guid batchId = batch != null ? batch.Id : Guid.Empty;
            LogWebServiceCall(correlationId, batchId, "SetBatchMetadata", batchId, GetStringFromDictionary(metaData), userToken);
            var result = new OperationResult();
            if (batch != null)
            {
                try
                {
                    // string.Compare returns 0 when the tokens match ignoring case, e.g. "AbC" and
                    // "abc". Two null tokens also compare equal, so a batch with no lock holder
                    // accepts a call that passes no token.
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // An empty dictionary changes nothing and returns a result with no
                        // messages. A null dictionary throws here, and the catch reports it as
                        // Fatal.
                        foreach (var item in metaData)
                        {

                            BatchMetadataLogic.Set(Cluster, batch, null, classKey, item.Key, item.Value);
                        }
                    }
                    else
                    {
                        // On a lock mismatch this method sets State to Error besides adding the
                        // message.
                        result.State = OperationResultState.Error;
                        result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }

                }
                catch (Exception ex)
                {
                    // Any exception yields two Fatal messages: a fixed summary, then ex.ToString()
                    // with the full exception text and stack trace.
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Batch Metadata.", State = OperationResultState.Fatal }));
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Fatal }));
                }
            }
            else
            {
                // A null batch is reported as an Error message and never reaches the try block.
                result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Batch Metadata. Batch does exist in memory.", State = OperationResultState.Error }));
            }

            return result;
        }

        /// <summary>
        /// Loads the batch by id for userToken, sets each pair on one document, then saves the
        /// whole batch once.
        /// </summary>
        public OperationResult SetDocumentMetadata(Guid batchId, Guid documentId, string classKey, Dictionary<string, string> metaData, string userToken = null)
        {
            Guid correlationId = Guid.NewGuid();
            LogWebServiceCall(correlationId, batchId, "SetDocumentMetadata", batchId, documentId, GetStringFromDictionary(metaData), userToken);
            var result = new OperationResult();
            // When EnsureBatch returns null, no lock check or save happens and only the Error
            // message below is returned.
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        foreach (var item in metaData)
                        {

                            // DocumentLogic.Get runs again for every key, and the first entry of
                            // its Payload is the target document. If the lookup returns an empty
                            // Payload, the indexing throws and the catch reports it as Fatal.
                            DocumentMetadataLogic.Set(Cluster, DocumentLogic.Get(Cluster, batch, documentId).Payload[0], classKey, item.Key, item.Value);
                        }

                        // The save comes after the loop inside the try, so if any Set throws, the
                        // save is skipped.
                        BatchLogic.Save(Cluster, batch);
                    }
                    else
                    {
                        result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata.", State = OperationResultState.Fatal }));
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Fatal }));
                }

                // This call sits outside both the try and the lock check. It therefore runs even
                // when the lock check fails or an exception was caught.
                LogStructuralChanges(batchId, documentId, null, null, null, Codes.Core_CoreService_SetDocumentMetadata, userToken);
            }
            else
            {
                result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }

            return result;
        }

        /// <summary>
        /// Works like the Guid overload, but on a caller-supplied batch, with no save and no
        /// structural-change log.
        /// </summary>
        public OperationResult SetDocumentMetadata(Batch batch, Guid documentId, string classKey, Dictionary<string, string> metaData, string userToken = null)
        {
            Guid correlationId = Guid.NewGuid();
            Guid batchId = batch != null ? batch.Id : Guid.Empty;
            LogWebServiceCall(correlationId, batchId, "SetDocumentMetadata", batchId, documentId, GetStringFromDictionary(metaData), userToken);
            var result = new OperationResult();
            if (batch != null)
            {
                try
                {
                    // The same case-insensitive token match applies; two null tokens count as a
                    // match.
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        foreach (var item in metaData)
                        {
                            // As in the Guid overload, the document is looked up per key, and its
                            // first Payload entry is the target.
                            DocumentMetadataLogic.Set(Cluster, DocumentLogic.Get(Cluster, batch, documentId).Payload[0], classKey, item.Key, item.Value);
                        }
                    }
                    else
                    {
                        result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }

                }
                catch (Exception ex)
                {
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata.", State = OperationResultState.Fatal }));
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Fatal }));
                }
            }
            else
            {
                result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }

            return result;
        }

        /// <summary>
        /// Loads the batch by id, finds the page by pageId among all its documents, and removes
        /// each listed key under classKey.
        /// </summary>
        public OperationResult RemovePageMetadata(Guid batchId, Guid pageId, string classKey, List<string> keys, string userToken = null)
        {
            Guid correlationId = Guid.NewGuid();
            LogWebServiceCall(correlationId, batchId, "RemovePageMetadata", batchId, pageId, GetStringFromList(keys), userToken);
            var result = new OperationResult();
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // The lookup first takes the first document whose Pages contain pageId,
                        // then that page within it. Example: if only document B holds the page,
                        // the outer Where picks B and the inner Where picks the page. If no
                        // document holds it, FirstOrDefault gives null, reading .Pages throws, and
                        // the catch reports it as Fatal.
                        var page = DocumentLogic.Get(Cluster, batch).Payload.Where(e => e.Pages.Any(p => p.Id == pageId)).FirstOrDefault().Pages.Where(x => x.Id == pageId).FirstOrDefault();

                        // An empty keys list removes nothing but still saves the batch and logs
                        // the change. A null list throws and is reported as Fatal.
                        foreach (var item in keys)
                        {
                            PageMetadataLogic.Remove(Cluster, page, classKey, item);
                        }
                        // Here the save and the structural log are inside the lock branch, so they
                        // happen only when every removal succeeds.
                        BatchLogic.Save(Cluster, batch);
                        LogStructuralChanges(batchId, null, null, pageId, null, Codes.Core_CoreService_RemovePageMetadata, userToken);
                    }
                    else
                    {
                        result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata.", State = OperationResultState.Fatal }));
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Fatal }));
                }
            }
            else
            {
                result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }

            return result;
        }

        /// <summary>
        /// Works like the Guid overload, but on a caller-supplied batch; nothing is saved or logged
        /// as a structural change.
        /// </summary>
        public OperationResult RemovePageMetadata(Batch batch, Guid pageId, string classKey, List<string> keys, string userToken = null)
        {
            Guid correlationId = Guid.NewGuid();
            Guid batchId = batch != null ? batch.Id : Guid.Empty;
            LogWebServiceCall(correlationId, batchId, "RemovePageMetadata", batchId, pageId, GetStringFromList(keys), userToken);
            var result = new OperationResult();
            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // The same two-step page search applies: the first document holding
                        // pageId, then the matching page. A missing page throws and is reported as
                        // Fatal.
                        var page = DocumentLogic.Get(Cluster, batch).Payload.Where(e => e.Pages.Any(p => p.Id == pageId)).FirstOrDefault().Pages.Where(x => x.Id == pageId).FirstOrDefault();

                        foreach (var item in keys)
                        {
                            PageMetadataLogic.Remove(Cluster, page, classKey, item);
                        }
                    }
                    else
                    {
                        // Here a lock mismatch only adds an Error message and leaves State
                        // unchanged.
                        result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }

                }
                catch (Exception ex)
                {
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata.", State = OperationResultState.Fatal }));
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Fatal }));
                }
            }
            else
            {
                result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Page Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }
            return result;
        }

        /// <summary>
        /// Loads the batch by id, removes each listed key from one document's metadata under
        /// classKey, and saves once.
        /// </summary>
        public OperationResult RemoveDocumentMetadata(Guid batchId, Guid documentId, string classKey, List<string> keys, string userToken = null)
        {
            Guid correlationId = Guid.NewGuid();
            LogWebServiceCall(correlationId, batchId, "RemoveDocumentMetadata", batchId, documentId, GetStringFromList(keys), userToken);
            var result = new OperationResult();
            var batch = WorkItemUtility.EnsureBatch(Cluster, batchId, userToken);
            if (batch != null)
            {
                try
                {
                    if (string.Compare(batch.LockedUserToken, userToken, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        foreach (var item in keys)
                        {
                            // The document is looked up again for each key, and its first Payload
                            // entry is the target. An empty Payload throws and is reported as
                            // Fatal.
                            DocumentMetadataLogic.Remove(Cluster, DocumentLogic.Get(Cluster, batch, documentId).Payload[0], classKey, item);
                        }

                        // The single save follows the loop, so a removal that throws prevents it.
                        BatchLogic.Save(Cluster, batch);
                    }
                    else
                    {
                        result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "User does not have lock.", State = OperationResultState.Error }));
                    }
                }
                catch (Exception ex)
                {
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata.", State = OperationResultState.Fatal }));
                    result.ResultMessages.Add(LogException(correlationId, new OperationResultMessage { MessageRaw = ex.ToString(), State = OperationResultState.Fatal }));
                }

                // Logged outside the try and the lock check, so it also runs after a lock mismatch
                // or a caught exception.
                LogStructuralChanges(batchId, documentId, null, null, null, Codes.Core_CoreService_RemoveDocumentMetadata, userToken);
            }
            else
            {
                result.ResultMessages.Add(LogError(correlationId, new OperationResultMessage { MessageRaw = "Failed to save Document Metadata. Batch does not exist in memory.", State = OperationResultState.Error }));
            }

            return result;
        }
    }
}

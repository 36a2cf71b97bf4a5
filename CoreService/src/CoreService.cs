/*
 * Runs a caller-supplied list of requests in list order and returns the results, acting as one
 * dispatcher in front of the class's many per-operation methods. Before anything runs, it finds
 * the first request that edits a batch's contents, loads that batch once by its id and token, and
 * passes that same Batch reference to every content-editing call in the list. Each request is cast
 * to the concrete request type its Command value names, and its fields are passed to the matching
 * method. The return value is wrapped in the matching result type and appended. Any non-zero
 * OperationResult.State counts as failure, and with stopOnError set the loop ends before the next
 * request.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.ServiceModel;
using System.Web;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts;
using Capture.Core.Data.WorkItems;
using CoreServiceTypes;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;

namespace CoreService
{
    public partial class CoreService : ICoreService
    {
        /// <summary>
        /// Returns results in the order the requests ran, but not always one per request. An
        /// unrecognised Command adds nothing, and GetPagesBytes can add several, so callers must
        /// match results by type or content rather than by index. For example, [GetBatch, an
        /// unhandled name, GetPagesBytes yielding two items] gives three results, and only the
        /// first lines up with its request. No exception is caught here, so one throwing call ends
        /// the method and every result gathered so far is lost. A null list throws from
        /// FirstOrDefault before anything runs, and an empty list returns an empty list.
        /// </summary>
        public List<ICommandResult> ProcessCommands(List<ICommandRequest> commands, bool stopOnError)
        {
            //First lets open up a batch, if we have a batch command.
            //They all share the userAreaToken
            var batchCommand = commands.FirstOrDefault(w => w.Command == CommandName.AddDocument || w.Command == CommandName.AddPage || w.Command == CommandName.RemovePage || w.Command == CommandName.RemoveDocument || w.Command == CommandName.CopyPage || w.Command == CommandName.CopyDocument || w.Command == CommandName.CommitBatch || w.Command == CommandName.MoveDocument || w.Command == CommandName.MovePage || w.Command == CommandName.SaveBatch || w.Command == CommandName.SetBatch || w.Command == CommandName.SetBatchMetadata || w.Command == CommandName.SetDocumentMetadata || w.Command == CommandName.SetPageMetadata || w.Command == CommandName.RemoveDocumentMetadata || w.Command == CommandName.RemovePageMetadata || w.Command == CommandName.RemoveBatchMetadata);

            //lets grab the batch id and token from that command
            Guid batchGuid = Guid.Empty;
            // token and batchGuid feed only the preload below. Each request still passes its own
            // UserToken to its own method. When no request in the list edits batch contents, token
            // stays null and batchGuid stays Guid.Empty, so the preload is skipped.
            string token = null;
            // Only the first batch-editing request in the list is read. If a list edits two
            // batches, for example AddPage on batch A followed by SetBatch on batch B, both calls
            // receive batch A's object. SetBatch is handed the preloaded batch, not its own
            // BatchId. Content edits in one list therefore act on a single batch, the one named by
            // the earliest such request.
            if (batchCommand != null)
            {
                // Each case casts to the request type named by the Command value. That cast
                // depends on the object's runtime type agreeing with its Command. If they
                // disagree, an InvalidCastException escapes the whole method. This switch lists
                // the same names as the FirstOrDefault predicate above, so any request that
                // predicate finds sets both batchGuid and token.
                switch (batchCommand.Command)
                {
                    // AddDocument, AddPage and the other cases here only read BatchId and
                    // UserToken. None of them runs its operation yet, so the first loop has no
                    // side effects beyond choosing what to preload.
                    case CommandName.AddDocument:
                        batchGuid = ((AddDocumentCommandRequest) batchCommand).BatchId;
                        token = ((AddDocumentCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.AddPage:
                        batchGuid = ((AddPageCommandRequest) batchCommand).BatchId;
                        token = ((AddPageCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.RemovePage:
                        batchGuid = ((RemovePageCommandRequest) batchCommand).BatchId;
                        token = ((RemovePageCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.RemoveDocument:
                        batchGuid = ((RemoveDocumentCommandRequest) batchCommand).BatchId;
                        token = ((RemoveDocumentCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.CopyPage:
                        batchGuid = ((CopyPageCommandRequest) batchCommand).BatchId;
                        token = ((CopyPageCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.CopyDocument:
                        batchGuid = ((CopyDocumentCommandRequest) batchCommand).BatchId;
                        token = ((CopyDocumentCommandRequest) batchCommand).UserToken;
                        break;
                    // CommitBatch counts as batch-editing, so its presence alone triggers the
                    // preload. Its own call in the main loop, however, passes the request's
                    // BatchId and never uses the loaded object.
                    case CommandName.CommitBatch:
                        batchGuid = ((CommitBatchCommandRequest) batchCommand).BatchId;
                        token = ((CommitBatchCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.MoveDocument:
                        batchGuid = ((MoveDocumentCommandRequest) batchCommand).BatchId;
                        token = ((MoveDocumentCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.MovePage:
                        batchGuid = ((MovePageCommandRequest) batchCommand).BatchId;
                        token = ((MovePageCommandRequest) batchCommand).UserToken;
                        break;
                    // SaveBatch's request supplies the id here. In the main loop, SaveBatch
                    // receives only the preloaded object and the token, so the id read here is
                    // what decides which batch gets saved.
                    case CommandName.SaveBatch:
                        batchGuid = ((SaveBatchCommandRequest) batchCommand).BatchId;
                        token = ((SaveBatchCommandRequest) batchCommand).UserToken;
                        break;
                    // SetBatch also appears in the preload list. In the main loop it gets the
                    // preloaded object, so the status, step, due date and hold values it carries
                    // are applied to the batch chosen here.
                    case CommandName.SetBatch:
                        batchGuid = ((SetBatchCommandRequest) batchCommand).BatchId;
                        token = ((SetBatchCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.SetBatchMetadata:
                        batchGuid = ((SetBatchMetadataCommandRequest) batchCommand).BatchId;
                        token = ((SetBatchMetadataCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.SetDocumentMetadata:
                        batchGuid = ((SetDocumentMetadataCommandRequest) batchCommand).BatchId;
                        token = ((SetDocumentMetadataCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.SetPageMetadata:
                        batchGuid = ((SetPageMetadataCommandRequest) batchCommand).BatchId;
                        token = ((SetPageMetadataCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.RemoveDocumentMetadata:
                        batchGuid = ((RemoveDocumentMetadataCommandRequest) batchCommand).BatchId;
                        token = ((RemoveDocumentMetadataCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.RemovePageMetadata:
                        batchGuid = ((RemovePageMetadataCommandRequest) batchCommand).BatchId;
                        token = ((RemovePageMetadataCommandRequest) batchCommand).UserToken;
                        break;
                    case CommandName.RemoveBatchMetadata:
                        batchGuid = ((RemoveBatchMetadataCommandRequest) batchCommand).BatchId;
                        token = ((RemoveBatchMetadataCommandRequest) batchCommand).UserToken;
                        break;
                }
            }
            // batch stays null unless the preload runs. Every batch-scoped method in the main loop
            // (AddDocument, AddPage, RemovePage, RemoveDocument, CopyPage, CopyDocument,
            // MoveDocument, MovePage, SaveBatch, SetBatch and the metadata set/remove calls) then
            // receives null. Their handling of null is up to them. The other commands never
            // receive this variable.
            Batch batch = null;
            // Guid.Empty marks that no preload is wanted. If the first batch-editing request
            // itself carries Guid.Empty as its BatchId, nothing is loaded, even when a later
            // request in the list names a real batch, because only the first request was read.
            if (batchGuid != Guid.Empty)
            {
                // This calls the same GetBatch method that the GetBatch case below calls, with the
                // first batch-editing request's token. The preload's own OperationResult is not
                // inspected, so a failed load is not reported in the response. Only the Data it
                // carries is kept, and no loop iteration is skipped because of it.
                var docStrCmd = GetBatch(batchGuid, token);

                // Data becomes the one Batch object shared by every batch-scoped call below. The
                // same reference is passed each time. If AddDocument changes it, a later AddPage
                // or SaveBatch in the same list works on the changed object, so list order matters
                // for content edits.
                batch = docStrCmd.Data;
            }

            // Results collect here in the order each case appends them. The list is returned even
            // when stopOnError ends the loop early, and it then holds every result produced up to
            // and including the failing one.
            List<ICommandResult> response = new List<ICommandResult>();

            //Now lets loop through commands again, this time running them
            bool cmdResultFail = false;
            // Requests run one at a time in list order, never reordered or in parallel. A request
            // that depends on an earlier one's effect, such as MovePage after the AddPage that
            // created the page, must come after it in the list.
            foreach (var cmd in commands)
            {
                // The check sits at the top of the loop, so a failing request's own result is
                // still appended before the loop ends. Example with stopOnError true: [A succeeds,
                // B fails, C] runs A and B, breaks before C, and returns two results. With
                // stopOnError false, all three run, and the flag is simply overwritten by each
                // result.
                if ((cmdResultFail) && (stopOnError))
                    break; //now lets jump out...

                // Each case builds the result type matching the request, appends it, then reads
                // State back through response.Last(). Casting Last() to that same result type
                // works because that element was appended on the line before. Because switch cases
                // match by value, their order in the file does not affect which one runs.
                switch (cmd.Command)
                {
                    // RemoveScheduledJobById receives only the job id. Unlike the batch-scoped
                    // cases, no user token is passed.
                    case CommandName.RemoveScheduledJobById:
                        response.Add(new RemoveScheduledJobByIdCommandResult(
                            RemoveScheduledJobById(
                                ((RemoveScheduledJobByIdCommandRequest) cmd).ScheduledJobId)));
                        // A State of exactly 0 is the only value treated as success here. Any
                        // other value, positive or negative, sets the flag that the stopOnError
                        // check reads at the start of the next iteration.
                        cmdResultFail = (((RemoveScheduledJobByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddDocument gets the shared preloaded batch rather than a BatchId, along
                    // with the caller's chosen NewDocumentId and DocumentIndex. Whichever batch
                    // the first batch-editing request named is the one that receives the document.
                    case CommandName.AddDocument:
                        response.Add(
                            new AddDocumentCommandResult(
                                AddDocument(
                                    batch,
                                    ((AddDocumentCommandRequest) cmd).NewDocumentId,
                                    ((AddDocumentCommandRequest) cmd).DocumentIndex, ((AddDocumentCommandRequest) cmd).UserToken)));
                        // Each batch-editing case sets the flag the same way, so one failed
                        // content edit with stopOnError set keeps later edits, including any
                        // SaveBatch or CommitBatch further down the list, from running.
                        cmdResultFail = (((AddDocumentCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // RemovePage names the page by both DocumentId and PageId within the shared
                    // batch object. It does not use the request's own BatchId.
                    case CommandName.RemovePage:
                        response.Add(
                            new RemovePageCommandResult(
                                RemovePage(
                                    batch,
                                    ((RemovePageCommandRequest) cmd).DocumentId,
                                    ((RemovePageCommandRequest) cmd).PageId, ((RemovePageCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((RemovePageCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // RemoveDocument needs only the DocumentId besides the shared batch and token.
                    case CommandName.RemoveDocument:
                        response.Add(
                            new RemoveDocumentCommandResult(
                                RemoveDocument(
                                    batch,
                                    ((RemoveDocumentCommandRequest) cmd).DocumentId, (((RemoveDocumentCommandRequest) cmd).UserToken))));
                        cmdResultFail = (((RemoveDocumentCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // CopyPage passes both the source and target document ids, the page to copy, a
                    // caller-chosen id for the new page and its index. All of these act within the
                    // one preloaded batch, so a copy across batches cannot be expressed through
                    // this path.
                    case CommandName.CopyPage:
                        response.Add(
                            new CopyPageCommandResult(
                                CopyPage(
                                    batch,
                                    ((CopyPageCommandRequest) cmd).DocumentIdFrom,
                                    ((CopyPageCommandRequest) cmd).DocumentIdTo,
                                    ((CopyPageCommandRequest) cmd).FromPageId,
                                    ((CopyPageCommandRequest) cmd).SpecifiedNewPageId,
                                    ((CopyPageCommandRequest) cmd).NewPageIndex, ((CopyPageCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((CopyPageCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // CopyDocument passes NewPageIds along with NewDocumentId and
                    // NewDocumentIndex, letting the caller fix the ids of the copied pages as well
                    // as of the document.
                    case CommandName.CopyDocument:
                        response.Add(
                            new CopyDocumentCommandResult(
                                CopyDocument(
                                    batch,
                                    ((CopyDocumentCommandRequest) cmd).DocumentIdFrom,
                                    ((CopyDocumentCommandRequest) cmd).NewDocumentId,
                                    ((CopyDocumentCommandRequest) cmd).NewDocumentIndex, ((CopyDocumentCommandRequest) cmd).NewPageIds, ((CopyDocumentCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((CopyDocumentCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // CommitBatch is handed the request's BatchId and token, not the shared
                    // object. It therefore targets whatever id it carries, even if that differs
                    // from the batch the other content edits used.
                    case CommandName.CommitBatch:
                        response.Add(
                            new CommitBatchCommandResult(
                                CommitBatch(
                                    ((CommitBatchCommandRequest) cmd).BatchId, ((CommitBatchCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((CommitBatchCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // DeleteBatch is not in the preload predicate. On its own it causes no
                    // GetBatch call, and it acts purely by BatchId and token.
                    case CommandName.DeleteBatch:
                        response.Add(
                            new DeleteBatchCommandResult(
                                DeleteBatch(
                                    ((DeleteBatchCommandRequest) cmd).BatchId, ((DeleteBatchCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((DeleteBatchCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // This is a fresh GetBatch call, separate from the preload. Its result
                    // reflects the batch's state as GetBatch reports it at this point in the list,
                    // and it is not the shared object handed to the edit calls.
                    case CommandName.GetBatch:
                        response.Add(
                            new GetBatchCommandResult(
                                GetBatch(
                                    ((GetBatchCommandRequest) cmd).BatchId, ((GetBatchCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((GetBatchCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // Only the user token is passed, and it is passed by name. Any other
                    // parameters GetBatches has therefore take their declared defaults and cannot
                    // be set from the request.
                    case CommandName.GetBatches:
                        response.Add(
                            new GetBatchesCommandResult(
                                GetBatches(
                                    userToken: ((GetBatchesCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((GetBatchesCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // GetPageBytes works from the request's own BatchID, not the shared object, so
                    // it can read from any batch. IncludeDeleted and UseBatchCache are passed
                    // straight through from the request.
                    case CommandName.GetPageBytes:
                        response.Add(
                            new GetPageBytesCommandResult(
                                GetPageBytes(
                                    ((GetPageBytesCommandRequest) cmd).BatchID,
                                    ((GetPageBytesCommandRequest) cmd).PageId,
                                    ((GetPageBytesCommandRequest) cmd).PageType, ((GetPageBytesCommandRequest) cmd).UserToken, ((GetPageBytesCommandRequest) cmd).IncludeDeleted, ((GetPageBytesCommandRequest) cmd).UseBatchCache)));
                        cmdResultFail = (((GetPageBytesCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetPagesBytes returns a sequence, and each element is wrapped in its own
                    // result. For example, a call yielding three items grows the response by three
                    // for a single request, while a call yielding nothing adds no result at all.
                    case CommandName.GetPagesBytes:
                        foreach(var result in GetPagesBytes(((GetPagesBytesCommandRequest) cmd).BatchID, ((GetPagesBytesCommandRequest) cmd).PageIds, ((GetPagesBytesCommandRequest) cmd).PageType, ((GetPagesBytesCommandRequest) cmd).UserToken, ((GetPagesBytesCommandRequest) cmd).IncludeDeleted))
                            response.Add(new GetPagesBytesCommandResult(result));
                        // The flag is set to false here regardless of the states inside the
                        // returned items. This request therefore never stops the loop under
                        // stopOnError. With stopOnError set, the flag was already false on
                        // arrival, because a true flag would have broken the loop first.
                        cmdResultFail = false;
                        break;

                    // LockBatch passes the request's LockWorker value with the id and token. It
                    // acts by BatchId and does not use the preloaded object.
                    case CommandName.LockBatch:
                        response.Add(
                            new LockBatchCommandResult(
                                LockBatch(
                                    ((LockBatchCommandRequest) cmd).BatchId, ((LockBatchCommandRequest) cmd).LockWorker,
                                    ((LockBatchCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((LockBatchCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // MoveDocument places the document at the request's Index inside the shared
                    // batch.
                    case CommandName.MoveDocument:
                        response.Add(
                            new MoveDocumentCommandResult(
                                MoveDocument(
                                    batch,
                                    ((MoveDocumentCommandRequest) cmd).DocumentId,
                                    ((MoveDocumentCommandRequest) cmd).Index, ((MoveDocumentCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((MoveDocumentCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // MovePage passes the DocumentId and PageId of the page plus its target Index,
                    // all within the shared batch.
                    case CommandName.MovePage:
                        response.Add(
                            new MovePageCommandResult(
                                MovePage(
                                    batch,
                                    ((MovePageCommandRequest) cmd).DocumentId,
                                    ((MovePageCommandRequest) cmd).PageId,
                                    ((MovePageCommandRequest) cmd).Index, ((MovePageCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((MovePageCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SaveBatch receives only the shared batch object and a token. Edits made
                    // earlier in the same list through that object come before it, and edits
                    // placed after it in the list come after the save call.
                    case CommandName.SaveBatch:
                        response.Add(
                            new SaveBatchCommandResult(
                                SaveBatch(
                                    batch, ((SaveBatchCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((SaveBatchCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetBatch passes the shared batch plus the request's Status, StepId, DueDate,
                    // HoldId, HoldStatus and ScheduledHoldVerification. Every value comes from the
                    // request as given, with no defaults filled in here.
                    case CommandName.SetBatch:
                        response.Add(
                            new SetBatchCommandResult(
                                SetBatch(
                                    batch, ((SetBatchCommandRequest) cmd).Status, ((SetBatchCommandRequest) cmd).StepId, ((SetBatchCommandRequest) cmd).DueDate, ((SetBatchCommandRequest) cmd).UserToken, ((SetBatchCommandRequest) cmd).HoldId, ((SetBatchCommandRequest) cmd).HoldStatus, ((SetBatchCommandRequest) cmd).ScheduledHoldVerification)));
                        cmdResultFail = (((SetBatchCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetBatchMetadata passes a ClassKey together with the MetaData to apply to
                    // the shared batch.
                    case CommandName.SetBatchMetadata:
                        response.Add(
                            new SetBatchMetadataCommandResult(
                                SetBatchMetadata(
                                    batch,
                                    ((SetBatchMetadataCommandRequest) cmd).ClassKey, 
                                    ((SetBatchMetadataCommandRequest) cmd).MetaData, 
                                    ((SetBatchMetadataCommandRequest) cmd).UserToken)));

                        cmdResultFail = (((SetBatchMetadataCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetDocumentMetadata adds a DocumentId to the ClassKey and MetaData, so it
                    // targets one document inside the shared batch.
                    case CommandName.SetDocumentMetadata:
                        response.Add(
                            new SetDocumentMetadataCommandResult(
                                SetDocumentMetadata(
                                    batch,
                                    ((SetDocumentMetadataCommandRequest) cmd).DocumentId,
                                    ((SetDocumentMetadataCommandRequest) cmd).ClassKey,
                                    ((SetDocumentMetadataCommandRequest) cmd).MetaData, 
                                    ((SetDocumentMetadataCommandRequest) cmd).UserToken)));

                        cmdResultFail = (((SetDocumentMetadataCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // TryGetManualBatch is not in the preload predicate. It works by the request's
                    // BatchId and token alone.
                    case CommandName.TryGetManualBatch:
                        response.Add(
                            new TryGetManualBatchCommandResult(
                                TryGetManualBatch(
                                    ((TryGetManualBatchCommandRequest) cmd).BatchId, ((TryGetManualBatchCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((TryGetManualBatchCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    // KeepBatchAlive also works by id and token only. It never touches the shared
                    // batch object.
                    case CommandName.KeepBatchAlive:
                        response.Add(
                            new KeepBatchAliveCommandResult(
                                KeepBatchAlive(
                                    ((KeepBatchAliveCommandRequest)cmd).BatchId, ((KeepBatchAliveCommandRequest)cmd).UserToken)));
                        cmdResultFail = (((KeepBatchAliveCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetWorkflowLite passes Id, Name, Version and IncludePending from the
                    // request. No user token is passed.
                    case CommandName.GetWorkflowLite:
                        response.Add(
                            new GetWorkflowLiteCommandResult(
                                GetWorkflowLite(((GetWorkflowLiteCommandRequest) cmd).Id,
                                ((GetWorkflowLiteCommandRequest) cmd).Name, ((GetWorkflowLiteCommandRequest)cmd).Version, ((GetWorkflowLiteCommandRequest)cmd).IncludePending)));
                        cmdResultFail = (((GetWorkflowLiteCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // RemovePageMetadata names the page by PageId only, with no DocumentId, unlike
                    // RemovePage. It also passes a ClassKey and the Keys to remove from the shared
                    // batch.
                    case CommandName.RemovePageMetadata:
                        response.Add(
                            new RemovePageMetadataCommandResult(
                                RemovePageMetadata(
                                    batch,
                                    ((RemovePageMetadataCommandRequest) cmd).PageId,
                                    ((RemovePageMetadataCommandRequest) cmd).ClassKey,
                                    ((RemovePageMetadataCommandRequest)cmd).Keys, 
                                    ((RemovePageMetadataCommandRequest)cmd).UserToken)));

                        cmdResultFail = (((RemovePageMetadataCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // RemoveBatchMetadata passes a ClassKey and Keys and acts on the shared batch
                    // object.
                    case CommandName.RemoveBatchMetadata:
                        response.Add(
                            new RemoveBatchMetadataCommandResult(
                                RemoveBatchMetadata(
                                    batch,
                                    ((RemoveBatchMetadataCommandRequest) cmd).ClassKey,
                                    ((RemoveBatchMetadataCommandRequest)cmd).Keys,
                                    ((RemoveBatchMetadataCommandRequest)cmd).UserToken)));

                        cmdResultFail = (((RemoveBatchMetadataCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetActivities takes only the request's StepIds collection.
                    case CommandName.GetActivities:
                        response.Add(
                            new GetActivitiesCommandResult(
                                GetActivities(
                                    ((GetActivitiesCommandRequest) cmd).StepIds)));
                        cmdResultFail = (((GetActivitiesCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetCachePathTemp and RemoveCachePathTemp, the case after it, take only the
                    // values their requests carry. Neither receives a user token.
                    case CommandName.GetCachePathTemp:
                        response.Add(
                            new GetCachePathTempCommandResult(
                                GetCachePathTemp(((GetCachePathTempCommandRequest) cmd).CachePath)));
                        cmdResultFail = (((GetCachePathTempCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // RemoveCachePathTemp gets the CachePath plus both FullTempPath and
                    // RelativeTempPath from the request, exactly as the request holds them.
                    case CommandName.RemoveCachePathTemp:
                        response.Add(
                            new RemoveCachePathTempCommandResult(
                                RemoveCachePathTemp(((RemoveCachePathTempCommandRequest) cmd).CachePath,
                                    ((RemoveCachePathTempCommandRequest) cmd).FullTempPath,
                                    ((RemoveCachePathTempCommandRequest) cmd).RelativeTempPath)));
                        cmdResultFail = (((RemoveCachePathTempCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // GetDatabaseInformation is called with no arguments, so beyond selecting this
                    // case, the request's contents have no effect.
                    case CommandName.GetDatabaseInformation:
                        response.Add(
                            new GetDatabaseInformationCommandResult(GetDatabaseInformation()));
                        cmdResultFail = (((GetDatabaseInformationCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // AddMonitorDatabase passes a MonitorDatabase object together with separate
                    // Database, Server, Instance, Port, UserName, Password and PostPendString
                    // values. All of them go through unchanged.
                    case CommandName.AddMonitorDatabase:
                        response.Add(
                            new AddMonitorDatabaseCommandResult(
                                AddMonitorDatabase(((AddMonitorDatabaseCommandRequest) cmd).MonitorDatabase,
                                    ((AddMonitorDatabaseCommandRequest) cmd).Database,
                                    ((AddMonitorDatabaseCommandRequest) cmd).Server,
                                    ((AddMonitorDatabaseCommandRequest) cmd).Instance,
                                    ((AddMonitorDatabaseCommandRequest) cmd).Port,
                                    ((AddMonitorDatabaseCommandRequest) cmd).UserName,
                                    ((AddMonitorDatabaseCommandRequest) cmd).Password,
                                    ((AddMonitorDatabaseCommandRequest) cmd).PostPendString)));
                        cmdResultFail = (((AddMonitorDatabaseCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    // NewMonitorDatabaseAtomicValues differs from AddMonitorDatabase in taking a
                    // DacPath and no MonitorDatabase object. Its State check is written without
                    // the outer parentheses, but the comparison is the same.
                    case CommandName.NewMonitorDatabaseAtomicValues:
                        response.Add(
                            new NewMonitorDatabaseAtomicValuesCommandResult(
                                NewMonitorDatabaseAtomicValues(((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).Database,
                                    ((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).Server,
                                    ((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).Instance,
                                    ((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).Port,
                                    ((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).UserName,
                                    ((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).Password,
                                    ((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).DacPath,
                                    ((NewMonitorDatabaseAtomicValuesCommandRequest) cmd).PostPendString)));
                        cmdResultFail = ((NewMonitorDatabaseAtomicValuesCommandResult)response.Last()).OperationResult.State != 0;
                        break;
                    // UpdateMonitorDatabase reads the request property Username, which differs in
                    // casing from the UserName used by the Add cases. Each request type exposes
                    // its own name.
                    case CommandName.UpdateMonitorDatabase:
                        response.Add(
                            new UpdateMonitorDatabaseCommandResult(
                                UpdateMonitorDatabase(((UpdateMonitorDatabaseCommandRequest) cmd).Database,
                                    ((UpdateMonitorDatabaseCommandRequest) cmd).Server,
                                    ((UpdateMonitorDatabaseCommandRequest) cmd).Instance,
                                    ((UpdateMonitorDatabaseCommandRequest) cmd).Port,
                                    ((UpdateMonitorDatabaseCommandRequest) cmd).Username,
                                    ((UpdateMonitorDatabaseCommandRequest) cmd).Password,
                                    ((UpdateMonitorDatabaseCommandRequest) cmd).PostPendString)));
                        cmdResultFail = (((UpdateMonitorDatabaseCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    // GetMonitorDatabase passes Database, Server, Instance and Id, leaving the
                    // lookup rules to the called method.
                    case CommandName.GetMonitorDatabase:
                        response.Add(
                            new GetMonitorDatabaseCommandResult(
                                GetMonitorDatabase(
                                    ((GetMonitorDatabaseCommandRequest) cmd).Database,
                                    ((GetMonitorDatabaseCommandRequest) cmd).Server,
                                    ((GetMonitorDatabaseCommandRequest) cmd).Instance,
                                    ((GetMonitorDatabaseCommandRequest) cmd).Id)));

                        cmdResultFail = (((GetMonitorDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetMonitorDatabase passes the object with PostPendString.
                    // RemoveMonitorDatabase, the next case, passes only the object.
                    case CommandName.SetMonitorDatabase:
                        response.Add(
                            new SetMonitorDatabaseCommandResult(
                                SetMonitorDatabase(
                                    ((SetMonitorDatabaseCommandRequest) cmd).MonitorDatabase, ((SetMonitorDatabaseCommandRequest)cmd).PostPendString)));

                        cmdResultFail = (((SetMonitorDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveMonitorDatabase:
                        response.Add(
                            new RemoveMonitorDatabaseCommandResult(
                                RemoveMonitorDatabase(
                                    ((RemoveMonitorDatabaseCommandRequest) cmd).MonitorDatabase)));

                        cmdResultFail = (((RemoveMonitorDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;


                    // The cache-database cases from here follow the same Add, New...AtomicValues,
                    // Update, Get, Set and Remove pattern as the monitor-database cases, with the
                    // request fields passed through the same way.
                    case CommandName.AddCacheDatabase:
                        response.Add(
                            new AddCacheDatabaseCommandResult(
                                AddCacheDatabase(((AddCacheDatabaseCommandRequest) cmd).CacheDatabase,
                                    ((AddCacheDatabaseCommandRequest) cmd).Database,
                                    ((AddCacheDatabaseCommandRequest) cmd).Server,
                                    ((AddCacheDatabaseCommandRequest) cmd).Instance,
                                    ((AddCacheDatabaseCommandRequest) cmd).Port,
                                    ((AddCacheDatabaseCommandRequest) cmd).UserName,
                                    ((AddCacheDatabaseCommandRequest) cmd).Password,
                                    ((AddCacheDatabaseCommandRequest) cmd).PostPendString)));
                        cmdResultFail = (((AddCacheDatabaseCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    // NewCacheDatabaseAtomicValues passes a DacPath like its monitor counterpart,
                    // and it takes no CacheDatabase object.
                    case CommandName.NewCacheDatabaseAtomicValues:
                        response.Add(
                            new NewCacheDatabaseAtomicValuesCommandResult(
                                NewCacheDatabaseAtomicValues(((NewCacheDatabaseAtomicValuesCommandRequest) cmd).Database,
                                    ((NewCacheDatabaseAtomicValuesCommandRequest) cmd).Server,
                                    ((NewCacheDatabaseAtomicValuesCommandRequest) cmd).Instance,
                                    ((NewCacheDatabaseAtomicValuesCommandRequest) cmd).Port,
                                    ((NewCacheDatabaseAtomicValuesCommandRequest) cmd).UserName,
                                    ((NewCacheDatabaseAtomicValuesCommandRequest) cmd).Password,
                                    ((NewCacheDatabaseAtomicValuesCommandRequest) cmd).DacPath,
                                    ((NewCacheDatabaseAtomicValuesCommandRequest) cmd).PostPendString)));
                        cmdResultFail = ((NewCacheDatabaseAtomicValuesCommandResult)response.Last()).OperationResult.State != 0;
                        break;
                    case CommandName.UpdateCacheDatabase:
                        response.Add(
                            new UpdateCacheDatabaseCommandResult(
                                UpdateCacheDatabase(((UpdateCacheDatabaseCommandRequest) cmd).Database,
                                    ((UpdateCacheDatabaseCommandRequest) cmd).Server,
                                    ((UpdateCacheDatabaseCommandRequest) cmd).Instance,
                                    ((UpdateCacheDatabaseCommandRequest) cmd).Port,
                                    ((UpdateCacheDatabaseCommandRequest) cmd).Username,
                                    ((UpdateCacheDatabaseCommandRequest) cmd).Password,
                                    ((UpdateCacheDatabaseCommandRequest) cmd).PostPendString)));
                        cmdResultFail = (((UpdateCacheDatabaseCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetCacheDatabase:
                        response.Add(
                            new GetCacheDatabaseCommandResult(
                                GetCacheDatabase(
                                    ((GetCacheDatabaseCommandRequest) cmd).Database,
                                    ((GetCacheDatabaseCommandRequest) cmd).Server,
                                    ((GetCacheDatabaseCommandRequest) cmd).Instance,
                                    ((GetCacheDatabaseCommandRequest) cmd).Id)));

                        cmdResultFail = (((GetCacheDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetCacheDatabase takes only the CacheDatabase object. Unlike
                    // SetMonitorDatabase and SetReportingDatabase, no PostPendString is passed.
                    case CommandName.SetCacheDatabase:
                        response.Add(
                            new SetCacheDatabaseCommandResult(
                                SetCacheDatabase(
                                    ((SetCacheDatabaseCommandRequest) cmd).CacheDatabase)));

                        cmdResultFail = (((SetCacheDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveCacheDatabase:
                        response.Add(
                            new RemoveCacheDatabaseCommandResult(
                                RemoveCacheDatabase(
                                    ((RemoveCacheDatabaseCommandRequest) cmd).CacheDatabase)));

                        cmdResultFail = (((RemoveCacheDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddCachePathExplicitCredentials passes Name, Location, DateTimeCode,
                    // AutoCreate, Weight and TempDirectory, plus a UserName and Password taken
                    // from the request.
                    case CommandName.AddCachePathExplicitCredentials:
                        response.Add(
                            new AddCachePathExplicitCredentialsCommandResult(
                                AddCachePathExplicitCredentials(((AddCachePathExplicitCredentialsCommandRequest) cmd).Name,
                                    ((AddCachePathExplicitCredentialsCommandRequest) cmd).Location,
                                    ((AddCachePathExplicitCredentialsCommandRequest) cmd).DateTimeCode,
                                    ((AddCachePathExplicitCredentialsCommandRequest) cmd).AutoCreate,
                                    ((AddCachePathExplicitCredentialsCommandRequest) cmd).Weight,
                                    ((AddCachePathExplicitCredentialsCommandRequest) cmd).TempDirectory,
                                    ((AddCachePathExplicitCredentialsCommandRequest) cmd).UserName,
                                    ((AddCachePathExplicitCredentialsCommandRequest) cmd).Password)));
                        cmdResultFail = (((AddCachePathExplicitCredentialsCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    // AddCachePathCredentialObject passes the same first six values as the
                    // explicit-credentials case, but no UserName or Password.
                    case CommandName.AddCachePathCredentialObject:
                        response.Add(
                            new AddCachePathCredentialObjectCommandResult(
                                AddCachePathCredentialObject(((AddCachePathCredentialObjectCommandRequest) cmd).Name,
                                    ((AddCachePathCredentialObjectCommandRequest) cmd).Location,
                                    ((AddCachePathCredentialObjectCommandRequest)cmd).DateTimeCode,
                                    ((AddCachePathCredentialObjectCommandRequest) cmd).AutoCreate,
                                    ((AddCachePathCredentialObjectCommandRequest) cmd).Weight,
                                    ((AddCachePathCredentialObjectCommandRequest) cmd).TempDirectory)));
                        cmdResultFail = (((AddCachePathCredentialObjectCommandResult)response.Last()).OperationResult.State != 0);
                        break;
					// GetCachePath passes Name, Location, DateFoldering and Id. The search rules
					// belong to the called method.
					case CommandName.GetCachePath:
                        response.Add(
                            new GetCachePathCommandResult(
                                GetCachePath(
                                    ((GetCachePathCommandRequest) cmd).Name,
                                    ((GetCachePathCommandRequest) cmd).Location,
                                    ((GetCachePathCommandRequest)cmd).DateFoldering, 
                                    ((GetCachePathCommandRequest)cmd).Id)));

                        cmdResultFail = (((GetCachePathCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetCachePath passes the CachePath object with a separate Weight and Name
                    // from the request.
                    case CommandName.SetCachePath:
                        response.Add(
                            new SetCachePathCommandResult(
                                SetCachePath(
                                    ((SetCachePathCommandRequest) cmd).CachePath, ((SetCachePathCommandRequest) cmd).Weight, ((SetCachePathCommandRequest)cmd).Name)));

                        cmdResultFail = (((SetCachePathCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveCachePath:
                        response.Add(
                            new RemoveCachePathCommandResult(
                                RemoveCachePath(
                                    ((RemoveCachePathCommandRequest) cmd).CachePath)));

                        cmdResultFail = (((RemoveCachePathCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // The reporting-database cases mirror the monitor-database cases field for
                    // field, including DacPath on New...AtomicValues and PostPendString on Set.
                    case CommandName.AddReportingDatabase:
                        response.Add(
                            new AddReportingDatabaseCommandResult(
                                AddReportingDatabase(((AddReportingDatabaseCommandRequest) cmd).ReportingDatabase,
                                    ((AddReportingDatabaseCommandRequest) cmd).Database,
                                    ((AddReportingDatabaseCommandRequest) cmd).Server,
                                    ((AddReportingDatabaseCommandRequest) cmd).Instance,
                                    ((AddReportingDatabaseCommandRequest) cmd).Port,
                                    ((AddReportingDatabaseCommandRequest) cmd).UserName,
                                    ((AddReportingDatabaseCommandRequest) cmd).Password,
                                    ((AddReportingDatabaseCommandRequest) cmd).PostPendString)));
                        cmdResultFail = (((AddReportingDatabaseCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.NewReportingDatabaseAtomicValues:
                        response.Add(
                            new NewReportingDatabaseAtomicValuesCommandResult(
                                NewReportingDatabaseAtomicValues(((NewReportingDatabaseAtomicValuesCommandRequest) cmd).Database,
                                    ((NewReportingDatabaseAtomicValuesCommandRequest) cmd).Server,
                                    ((NewReportingDatabaseAtomicValuesCommandRequest) cmd).Instance,
                                    ((NewReportingDatabaseAtomicValuesCommandRequest) cmd).Port,
                                    ((NewReportingDatabaseAtomicValuesCommandRequest) cmd).UserName,
                                    ((NewReportingDatabaseAtomicValuesCommandRequest) cmd).Password,
                                    ((NewReportingDatabaseAtomicValuesCommandRequest) cmd).DacPath,
                                    ((NewReportingDatabaseAtomicValuesCommandRequest) cmd).PostPendString)));
                        cmdResultFail = ((NewReportingDatabaseAtomicValuesCommandResult)response.Last()).OperationResult.State != 0;
                        break;
                    // UpdateReportingDatabase reads Username with this casing, matching the other
                    // Update requests.
                    case CommandName.UpdateReportingDatabase:
                        response.Add(
                            new UpdateReportingDatabaseCommandResult(
                                UpdateReportingDatabase(((UpdateReportingDatabaseCommandRequest) cmd).Database,
                                    ((UpdateReportingDatabaseCommandRequest) cmd).Server,
                                    ((UpdateReportingDatabaseCommandRequest) cmd).Instance,
                                    ((UpdateReportingDatabaseCommandRequest) cmd).Port,
                                    ((UpdateReportingDatabaseCommandRequest) cmd).Username,
                                    ((UpdateReportingDatabaseCommandRequest) cmd).Password,
                                    ((UpdateReportingDatabaseCommandRequest) cmd).PostPendString)));
                        cmdResultFail = (((UpdateReportingDatabaseCommandResult)response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetReportingDatabase:
                        response.Add(
                            new GetReportingDatabaseCommandResult(
                                GetReportingDatabase(
                                    ((GetReportingDatabaseCommandRequest) cmd).Database,
                                    ((GetReportingDatabaseCommandRequest) cmd).Server,
                                    ((GetReportingDatabaseCommandRequest) cmd).Instance,
                                    ((GetReportingDatabaseCommandRequest) cmd).Id)));

                        cmdResultFail = (((GetReportingDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetReportingDatabase:
                        response.Add(
                            new SetReportingDatabaseCommandResult(
                                SetReportingDatabase(
                                    ((SetReportingDatabaseCommandRequest) cmd).ReportingDatabase, ((SetReportingDatabaseCommandRequest)cmd).PostPendString)));

                        cmdResultFail = (((SetReportingDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveReportingDatabase:
                        response.Add(
                            new RemoveReportingDatabaseCommandResult(
                                RemoveReportingDatabase(
                                    ((RemoveReportingDatabaseCommandRequest) cmd).ReportingDatabase)));

                        cmdResultFail = (((RemoveReportingDatabaseCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // GetRole looks up by Id and Name together. SetRole, next, passes a whole Role
                    // object.
                    case CommandName.GetRole:
                        response.Add(
                            new GetRoleCommandResult(
                                GetRole(
                                    ((GetRoleCommandRequest) cmd).Id, ((GetRoleCommandRequest) cmd).Name)));
                        cmdResultFail = (((GetRoleCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetRole:
                        response.Add(
                            new SetRoleCommandResult(
                                SetRole(
                                    ((SetRoleCommandRequest) cmd).Role)));
                        cmdResultFail = (((SetRoleCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddServiceEndpointExplicit passes MachineName, ServiceName and
                    // TempDirectory.
                    case CommandName.AddServiceEndpointExplicit:
                        response.Add(
                            new AddServiceEndpointExplicitCommandResult(
                                AddServiceEndpointExplicit(
                                    ((AddServiceEndpointExplicitCommandRequest) cmd).MachineName,
                                    ((AddServiceEndpointExplicitCommandRequest) cmd).ServiceName,
                                    ((AddServiceEndpointExplicitCommandRequest) cmd).TempDirectory)));
                        cmdResultFail = (((AddServiceEndpointExplicitCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetServiceEndpoint passes Id, MachineName and ServiceName for the called
                    // method to match on.
                    case CommandName.GetServiceEndpoint:
                        response.Add(
                            new GetServiceEndpointCommandResult(
                                GetServiceEndpoint(
                                    ((GetServiceEndpointCommandRequest) cmd).Id,
                                    ((GetServiceEndpointCommandRequest) cmd).MachineName,
                                    ((GetServiceEndpointCommandRequest) cmd).ServiceName)));
                        cmdResultFail = (((GetServiceEndpointCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetServiceEndpoint:
                        response.Add(
                            new SetServiceEndpointCommandResult(
                                SetServiceEndpoint(
                                    ((SetServiceEndpointCommandRequest) cmd).Endpoint)));
                        cmdResultFail = (((SetServiceEndpointCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // There are two remove cases for endpoints. This one passes the endpoint
                    // object, and the next passes ServiceName and MachineName in that order.
                    case CommandName.RemoveServiceEndpointServiceEndpoint:
                        response.Add(new RemoveServiceEndpointServiceEndpointCommandResult(
                            RemoveServiceEndpointServiceEndpoint(
                                ((RemoveServiceEndpointServiceEndpointCommandRequest) cmd).Endpoint)));
                        cmdResultFail = (((RemoveServiceEndpointServiceEndpointCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveServiceEndpointServiceName:
                        response.Add(new RemoveServiceEndpointServiceNameCommandResult(
                            RemoveServiceEndpointServiceName(
                                ((RemoveServiceEndpointServiceNameCommandRequest) cmd).ServiceName,
                                ((RemoveServiceEndpointServiceNameCommandRequest) cmd).MachineName)));
                        cmdResultFail = (((RemoveServiceEndpointServiceNameCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // GetStepDefinition passes Id, Name and the Activity from the request.
                    case CommandName.GetStepDefinition:
                        response.Add(
                            new GetStepDefinitionCommandResult(
                                GetStepDefinition(
                                    ((GetStepDefinitionCommandRequest) cmd).Id,
                                    ((GetStepDefinitionCommandRequest) cmd).Name,
                                    ((GetStepDefinitionCommandRequest) cmd).Activity)));
                        cmdResultFail = (((GetStepDefinitionCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // AddStepDefinitionSerializedParameter and AddStepDefinitionParameter, the
                    // next case, share the same first eleven arguments. They differ only in the
                    // last one: ParameterDefinition here, ParametersList there.
                    case CommandName.AddStepDefinitionSerializedParameter:
                        response.Add(
                            new AddStepDefinitionSerializedParameterCommandResult(
                                AddStepDefinitionSerializedParameter(
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).DefinitionBaseId,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).Version,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).Name,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).StepScope,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).StepType,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).SpecifiedId,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).Active,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).RoleId,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).ScriptBlock,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).Category,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).InitScript,
                                    ((AddStepDefinitionSerializedParameterCommandRequest) cmd).ParameterDefinition)));
                        cmdResultFail = (((AddStepDefinitionSerializedParameterCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.AddStepDefinitionParameter:
                        response.Add(
                            new AddStepDefinitionParameterCommandResult(
                                AddStepDefinitionParameter(
                                    ((AddStepDefinitionParameterCommandRequest) cmd).DefinitionBaseId,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).Version,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).Name,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).StepScope,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).StepType,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).SpecifiedId,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).Active,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).RoleId,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).ScriptBlock,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).Category,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).InitScript,
                                    ((AddStepDefinitionParameterCommandRequest) cmd).ParametersList)));
                        cmdResultFail = (((AddStepDefinitionParameterCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetStepDefinition and RemoveStepDefinition, the next case, each pass the
                    // whole StepDefinition object from the request.
                    case CommandName.SetStepDefinition:
                        response.Add(
                            new SetStepDefinitionCommandResult(
                                SetStepDefinition(
                                    ((SetStepDefinitionCommandRequest) cmd).StepDefinition)));
                        cmdResultFail = (((SetStepDefinitionCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveStepDefinition:
                        response.Add(new RemoveStepDefinitionCommandResult(
                            RemoveStepDefinition(
                                ((RemoveStepDefinitionCommandRequest) cmd).StepDefinition)));
                        cmdResultFail = (((RemoveStepDefinitionCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddWorkerById passes the Role plus WorkflowThreads, PollingInterval,
                    // JobThreads, HoursToRun, MachineName and ServiceName.
                    case CommandName.AddWorkerById:
                        response.Add(
                            new AddWorkerByIdCommandResult(
                                AddWorkerById(((AddWorkerByIdCommandRequest) cmd).Role,
                                    ((AddWorkerByIdCommandRequest) cmd).WorkflowThreads,
                                    ((AddWorkerByIdCommandRequest) cmd).PollingInterval,
                                    ((AddWorkerByIdCommandRequest) cmd).JobThreads,
                                    ((AddWorkerByIdCommandRequest) cmd).HoursToRun,
                                    ((AddWorkerByIdCommandRequest) cmd).MachineName,
                                    ((AddWorkerByIdCommandRequest) cmd).ServiceName)));
                        cmdResultFail = (((AddWorkerByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetWorker passes Id, MachineName and ServiceName.
                    case CommandName.GetWorker:
                        response.Add(
                            new GetWorkerCommandResult(
                                GetWorker(((GetWorkerCommandRequest) cmd).Id,
                                    ((GetWorkerCommandRequest) cmd).MachineName,
                                    ((GetWorkerCommandRequest) cmd).ServiceName)));
                        cmdResultFail = (((GetWorkerCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetWorker:
                        response.Add(
                            new SetWorkerCommandResult(
                                SetWorker(((SetWorkerCommandRequest) cmd).Worker)));
                        cmdResultFail = (((SetWorkerCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SyncWorkerById and SyncWorkerByObject, later in this group, both pass
                    // WaitForConfirmation from the request. One identifies the worker by id, the
                    // other by object.
                    case CommandName.SyncWorkerById:
                        response.Add(
                            new SyncWorkerByIdCommandResult(
                                SyncWorkerById(((SyncWorkerByIdCommandRequest) cmd).WorkerId,
                                    ((SyncWorkerByIdCommandRequest) cmd).WaitForConfirmation)));
                        cmdResultFail = (((SyncWorkerByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveWorker:
                        response.Add(new RemoveWorkerCommandResult(
                            RemoveWorker(
                                ((RemoveWorkerCommandRequest) cmd).Worker)));
                        cmdResultFail = (((RemoveWorkerCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SyncWorkerByObject:
                        response.Add(
                            new SyncWorkerByObjectCommandResult(
                                SyncWorkerByObject(((SyncWorkerByObjectCommandRequest) cmd).Worker,
                                    ((SyncWorkerByObjectCommandRequest) cmd).WaitForConfirmation)));
                        cmdResultFail = (((SyncWorkerByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddWorkflow passes a caller-chosen SpecifiedGuid, a WorkflowBaseID, a Name
                    // and a WorkItemType.
                    case CommandName.AddWorkflow:
                        response.Add(new AddWorkflowCommandResult(
                            AddWorkflow(((AddWorkflowCommandRequest) cmd).SpecifiedGuid,
                                ((AddWorkflowCommandRequest) cmd).WorkflowBaseID,
                                ((AddWorkflowCommandRequest) cmd).Name, ((AddWorkflowCommandRequest)cmd).WorkItemType)));
                        cmdResultFail = (((AddWorkflowCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetWorkflow takes the same four arguments as GetWorkflowLite above, Id,
                    // Name, Version and IncludePending, but produces a GetWorkflowCommandResult.
                    case CommandName.GetWorkflow:
                        response.Add(new GetWorkflowCommandResult(
                            GetWorkflow(((GetWorkflowCommandRequest) cmd).Id,
                                ((GetWorkflowCommandRequest) cmd).Name,
                                ((GetWorkflowCommandRequest) cmd).Version,
                                ((GetWorkflowCommandRequest) cmd).IncludePending)));
                        cmdResultFail = (((GetWorkflowCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetWorkflowByObject:
                        response.Add(new SetWorkflowByObjectCommandResult(
                            SetWorkflowByObject(
                                ((SetWorkflowByObjectCommandRequest) cmd).Workflow)));
                        cmdResultFail = (((SetWorkflowByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetWorkflowById passes WorkflowId, FirstStepId and WorkItemType.
                    // SetWorkflowByObject, above, passes only the Workflow object.
                    case CommandName.SetWorkflowById:
                        response.Add(new SetWorkflowByIdCommandResult(
                            SetWorkflowById(
                                ((SetWorkflowByIdCommandRequest) cmd).WorkflowId,
                                ((SetWorkflowByIdCommandRequest) cmd).FirstStepId,
                                ((SetWorkflowByIdCommandRequest) cmd).WorkItemType)));
                        cmdResultFail = (((SetWorkflowByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // Both workflow remove cases pass IncludeActivitys from the request along with
                    // the workflow or its id.
                    case CommandName.RemoveWorkflowByObject:
                        response.Add(new RemoveWorkflowByObjectCommandResult(
                            RemoveWorkflowByObject(
                                ((RemoveWorkflowByObjectCommandRequest) cmd).Workflow,
                                ((RemoveWorkflowByObjectCommandRequest) cmd).IncludeActivitys)));
                        cmdResultFail = (((RemoveWorkflowByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveWorkflowById:
                        response.Add(new RemoveWorkflowByIdCommandResult(
                            RemoveWorkflowById(
                                ((RemoveWorkflowByIdCommandRequest) cmd).WorkflowId,
                                ((RemoveWorkflowByIdCommandRequest) cmd).IncludeActivitys)));
                        cmdResultFail = (((RemoveWorkflowByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // CopyWorkflowByObject and CopyWorkflowById, next, pass a CopiedName and a
                    // SpecifiedGuid with the source workflow.
                    case CommandName.CopyWorkflowByObject:
                        response.Add(new CopyWorkflowByObjectCommandResult(
                            CopyWorkflowByObject(
                                ((CopyWorkflowByObjectCommandRequest) cmd).WorkflowFrom,
                                ((CopyWorkflowByObjectCommandRequest) cmd).CopiedName,
                                ((CopyWorkflowByObjectCommandRequest) cmd).SpecifiedGuid)));
                        cmdResultFail = (((CopyWorkflowByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.CopyWorkflowById:
                        response.Add(new CopyWorkflowByIdCommandResult(
                            CopyWorkflowById(
                                ((CopyWorkflowByIdCommandRequest) cmd).WorkflowId,
                                ((CopyWorkflowByIdCommandRequest) cmd).CopiedName,
                                ((CopyWorkflowByIdCommandRequest) cmd).SpecifiedGuid)));
                        cmdResultFail = (((CopyWorkflowByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // The check-out, check-in and undo cases pass the request's UserToken with the
                    // workflow or its id. They are not in the preload predicate, so they never
                    // trigger a batch load.
                    case CommandName.CheckOutWorkflowByObject:
                        response.Add(new CheckOutWorkflowByObjectCommandResult(
                            CheckOutWorkflowByObject(
                                ((CheckOutWorkflowByObjectCommandRequest) cmd).Workflow,
                                ((CheckOutWorkflowByObjectCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((CheckOutWorkflowByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.CheckOutWorkflowById:
                        response.Add(new CheckOutWorkflowByIdCommandResult(
                            CheckOutWorkflowById(
                                ((CheckOutWorkflowByIdCommandRequest) cmd).WorkflowId,
                                ((CheckOutWorkflowByIdCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((CheckOutWorkflowByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // InFlightStep is cast to Activity before the call. If the request holds a
                    // value of another runtime type, the cast throws InvalidCastException and ends
                    // the method. A null value passes through the cast unchanged.
                    case CommandName.CheckInWorkflowByObject:
                        response.Add(new CheckInWorkflowByObjectCommandResult(
                            CheckInWorkflowByObject(
                                ((CheckInWorkflowByObjectCommandRequest) cmd).WorkflowCheckedOut,
                                ((CheckInWorkflowByObjectCommandRequest) cmd).UserToken,
                                ((CheckInWorkflowByObjectCommandRequest) cmd).UpdateInflight,
                                (Activity) ((CheckInWorkflowByObjectCommandRequest) cmd).InFlightStep)));
                        cmdResultFail = (((CheckInWorkflowByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // CheckInWorkflowById applies the same Activity cast to InFlightStep and
                    // passes UpdateInflight through.
                    case CommandName.CheckInWorkflowById:
                        response.Add(new CheckInWorkflowByIdCommandResult(
                            CheckInWorkflowById(
                                ((CheckInWorkflowByIdCommandRequest) cmd).WorkflowIdCheckedOut,
                                ((CheckInWorkflowByIdCommandRequest) cmd).UserToken,
                                ((CheckInWorkflowByIdCommandRequest) cmd).UpdateInflight,
                                (Activity) ((CheckInWorkflowByIdCommandRequest) cmd).InFlightStep)));
                        cmdResultFail = (((CheckInWorkflowByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.UndoCheckOutWorkflowByObject:
                        response.Add(new UndoCheckOutWorkflowByObjectCommandResult(
                            UndoCheckOutWorkflowByObject(
                                ((UndoCheckOutWorkflowByObjectCommandRequest) cmd).WorkflowCheckedOut,
                                ((UndoCheckOutWorkflowByObjectCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((UndoCheckOutWorkflowByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.UndoCheckOutWorkflowById:
                        response.Add(new UndoCheckOutWorkflowByIdCommandResult(
                            UndoCheckOutWorkflowById(
                                ((UndoCheckOutWorkflowByIdCommandRequest) cmd).WorkflowId,
                                ((UndoCheckOutWorkflowByIdCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((UndoCheckOutWorkflowByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // AddActivityByObject passes the Workflow with SpecifiedGuid,
                    // PositiveNextActivity, NegativeNextActivity, RetryCount, DefinitionID,
                    // ActivityParameters, RoutingExpression, BreakoutWorkflowId and MetaData.
                    // AddActivityById, next, passes the same values but uses WorkflowId instead of
                    // the Workflow object.
                    case CommandName.AddActivityByObject:
                        response.Add(new AddActivityByObjectCommandResult(
                            AddActivityByObject(
                                ((AddActivityByObjectCommandRequest) cmd).Workflow,
                                ((AddActivityByObjectCommandRequest) cmd).SpecifiedGuid,
                                ((AddActivityByObjectCommandRequest) cmd).PositiveNextActivity,
                                ((AddActivityByObjectCommandRequest) cmd).NegativeNextActivity,
                                ((AddActivityByObjectCommandRequest) cmd).RetryCount,
                                ((AddActivityByObjectCommandRequest) cmd).DefinitionID,
                                ((AddActivityByObjectCommandRequest) cmd).ActivityParameters,
                                ((AddActivityByObjectCommandRequest) cmd).RoutingExpression,
                                ((AddActivityByObjectCommandRequest) cmd).BreakoutWorkflowId,
                                ((AddActivityByObjectCommandRequest) cmd).MetaData)));
                        cmdResultFail = (((AddActivityByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.AddActivityById:
                        response.Add(new AddActivityByIdCommandResult(
                            AddActivityById(
                                ((AddActivityByIdCommandRequest) cmd).WorkflowId,
                                ((AddActivityByIdCommandRequest) cmd).SpecifiedGuid,
                                ((AddActivityByIdCommandRequest) cmd).PositiveNextActivity,
                                ((AddActivityByIdCommandRequest) cmd).NegativeNextActivity,
                                ((AddActivityByIdCommandRequest) cmd).RetryCount,
                                ((AddActivityByIdCommandRequest) cmd).DefinitionID,
                                ((AddActivityByIdCommandRequest) cmd).ActivityParameters,
                                ((AddActivityByIdCommandRequest) cmd).RoutingExpression,
                                ((AddActivityByIdCommandRequest) cmd).BreakoutWorkflowId,
                                ((AddActivityByIdCommandRequest) cmd).MetaData)));
                        cmdResultFail = (((AddActivityByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // Both GetActivity cases pass Name and Id, with either the Workflow object or
                    // its id.
                    case CommandName.GetActivityByObject:
                        response.Add(new GetActivityByObjectCommandResult(
                            GetActivityByObject(
                                ((GetActivityByObjectCommandRequest) cmd).Workflow,
                                ((GetActivityByObjectCommandRequest) cmd).Name, ((GetActivityByObjectCommandRequest)cmd).Id)));
                        cmdResultFail = (((GetActivityByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetActivityById:
                        response.Add(new GetActivityByIdCommandResult(
                            GetActivityById(
                                ((GetActivityByIdCommandRequest) cmd).WorkflowId,
                                ((GetActivityByIdCommandRequest) cmd).Name, ((GetActivityByIdCommandRequest)cmd).Id)));
                        cmdResultFail = (((GetActivityByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetActivityByObject:
                        response.Add(new SetActivityByObjectCommandResult(
                            SetActivityByObject(
                                ((SetActivityByObjectCommandRequest) cmd).Activity)));
                        cmdResultFail = (((SetActivityByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetActivityById passes its values in a different order from AddActivityById.
                    // DefinitionID comes before RetryCount here, and MetaData comes before
                    // ActivityParameters. Each one matches the parameter order of its own method.
                    case CommandName.SetActivityById:
                        response.Add(new SetActivityByIdCommandResult(
                            SetActivityById(
                                ((SetActivityByIdCommandRequest) cmd).ActivityId,
                                ((SetActivityByIdCommandRequest) cmd).PositiveNextActivity,
                                ((SetActivityByIdCommandRequest) cmd).NegativeNextActivity,
                                ((SetActivityByIdCommandRequest) cmd).DefinitionID,
                                ((SetActivityByIdCommandRequest) cmd).RetryCount,
                                ((SetActivityByIdCommandRequest) cmd).MetaData,
                                ((SetActivityByIdCommandRequest) cmd).ActivityParameters,
                                ((SetActivityByIdCommandRequest) cmd).RoutingExpression)));
                        cmdResultFail = (((SetActivityByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveActivityByObject:
                        response.Add(new RemoveActivityByObjectCommandResult(
                            RemoveActivityByObject(
                                ((RemoveActivityByObjectCommandRequest) cmd).Activity)));
                        cmdResultFail = (((RemoveActivityByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveActivityById:
                        response.Add(new RemoveActivityByIdCommandResult(
                            RemoveActivityById(
                                ((RemoveActivityByIdCommandRequest) cmd).ActivityId)));
                        cmdResultFail = (((RemoveActivityByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // The job-schedule-interval cases pair a ById form with a ByObject form for
                    // Add, Get, Set and Remove. The Add forms pass an Interval and a SpecifiedId.
                    case CommandName.AddJobScheduleIntervalByObject:
                        response.Add(new AddJobScheduleIntervalByObjectCommandResult(
                            AddJobScheduleIntervalByObject(
                                ((AddJobScheduleIntervalByObjectCommandRequest) cmd).JobSchedule,
                                ((AddJobScheduleIntervalByObjectCommandRequest) cmd).Interval,
                                ((AddJobScheduleIntervalByObjectCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleIntervalByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.AddJobScheduleIntervalById:
                        response.Add(new AddJobScheduleIntervalByIdCommandResult(
                            AddJobScheduleIntervalById(
                                ((AddJobScheduleIntervalByIdCommandRequest) cmd).JobScheduleId,
                                ((AddJobScheduleIntervalByIdCommandRequest) cmd).Interval,
                                ((AddJobScheduleIntervalByIdCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleIntervalByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetJobScheduleIntervalByObject:
                        response.Add(new GetJobScheduleIntervalByObjectCommandResult(
                            GetJobScheduleIntervalByObject(
                                ((GetJobScheduleIntervalByObjectCommandRequest) cmd).JobSchedule)));
                        cmdResultFail = (((GetJobScheduleIntervalByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetJobScheduleIntervalById:
                        response.Add(
                            new
                                GetJobScheduleIntervalByIdCommandResult(
                                GetJobScheduleIntervalById(((GetJobScheduleIntervalByIdCommandRequest) cmd).JobScheduleId))
                            );
                        cmdResultFail = (((GetJobScheduleIntervalByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetJobScheduleIntervalByObject:
                        response.Add(new SetJobScheduleIntervalByObjectCommandResult(
                            SetJobScheduleIntervalByObject(
                                ((SetJobScheduleIntervalByObjectCommandRequest) cmd).JobScheduleInterval)));
                        cmdResultFail = (((SetJobScheduleIntervalByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetJobScheduleIntervalById:
                        response.Add(new SetJobScheduleIntervalByIdCommandResult(
                            SetJobScheduleIntervalById(
                                ((SetJobScheduleIntervalByIdCommandRequest) cmd).Id,
                                ((SetJobScheduleIntervalByIdCommandRequest) cmd).Interval)));
                        cmdResultFail = (((SetJobScheduleIntervalByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // Both interval remove cases pass the request's Permanent flag through
                    // unchanged.
                    case CommandName.RemoveJobScheduleIntervalByObject:
                        response.Add(new RemoveJobScheduleIntervalByObjectCommandResult(
                            RemoveJobScheduleIntervalByObject(
                                ((RemoveJobScheduleIntervalByObjectCommandRequest) cmd).JobScheduleInterval,
                                ((RemoveJobScheduleIntervalByObjectCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleIntervalByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleIntervalById:
                        response.Add(new RemoveJobScheduleIntervalByIdCommandResult(
                            RemoveJobScheduleIntervalById(
                                ((RemoveJobScheduleIntervalByIdCommandRequest) cmd).Id,
                                ((RemoveJobScheduleIntervalByIdCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleIntervalByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // The monthly Add cases pass a Day together with a LastDay flag and a
                    // SpecifiedId.
                    case CommandName.AddJobScheduleMonthlyByObject:
                        response.Add(new AddJobScheduleMonthlyByObjectCommandResult(
                            AddJobScheduleMonthlyByObject(
                                ((AddJobScheduleMonthlyByObjectCommandRequest) cmd).JobSchedule,
                                ((AddJobScheduleMonthlyByObjectCommandRequest) cmd).Day,
                                ((AddJobScheduleMonthlyByObjectCommandRequest) cmd).LastDay,
                                ((AddJobScheduleMonthlyByObjectCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleMonthlyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.AddJobScheduleMonthlyById:
                        response.Add(new AddJobScheduleMonthlyByIdCommandResult(
                            AddJobScheduleMonthlyById(
                                ((AddJobScheduleMonthlyByIdCommandRequest) cmd).JobScheduleId,
                                ((AddJobScheduleMonthlyByIdCommandRequest) cmd).Day,
                                ((AddJobScheduleMonthlyByIdCommandRequest) cmd).LastDay,
                                ((AddJobScheduleMonthlyByIdCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleMonthlyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetJobScheduleMonthlyByObject:
                        response.Add(new GetJobScheduleMonthlyByObjectCommandResult(
                            GetJobScheduleMonthlyByObject(
                                ((GetJobScheduleMonthlyByObjectCommandRequest) cmd).JobSchedule)));
                        cmdResultFail = (((GetJobScheduleMonthlyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetJobScheduleMonthlyById:
                        response.Add(new GetJobScheduleMonthlyByIdCommandResult(
                            GetJobScheduleMonthlyById(
                                ((GetJobScheduleMonthlyByIdCommandRequest) cmd).JobScheduleId)));
                        cmdResultFail = (((GetJobScheduleMonthlyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetJobScheduleMonthlyByObject:
                        response.Add(new SetJobScheduleMonthlyByObjectCommandResult(
                            SetJobScheduleMonthlyByObject(
                                ((SetJobScheduleMonthlyByObjectCommandRequest) cmd).JobScheduleMonthly)));
                        cmdResultFail = (((SetJobScheduleMonthlyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetJobScheduleMonthlyById passes the schedule Id with Day and LastDay.
                    case CommandName.SetJobScheduleMonthlyById:
                        response.Add(new SetJobScheduleMonthlyByIdCommandResult(
                            SetJobScheduleMonthlyById(
                                ((SetJobScheduleMonthlyByIdCommandRequest) cmd).Id,
                                ((SetJobScheduleMonthlyByIdCommandRequest) cmd).Day,
                                ((SetJobScheduleMonthlyByIdCommandRequest) cmd).LastDay)));
                        cmdResultFail = (((SetJobScheduleMonthlyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleMonthlyByObject:
                        response.Add(new RemoveJobScheduleMonthlyByObjectCommandResult(
                            RemoveJobScheduleMonthlyByObject(
                                ((RemoveJobScheduleMonthlyByObjectCommandRequest) cmd).JobScheduleMonthly,
                                ((RemoveJobScheduleMonthlyByObjectCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleMonthlyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleMonthlyById:
                        response.Add(new RemoveJobScheduleMonthlyByIdCommandResult(
                            RemoveJobScheduleMonthlyById(
                                ((RemoveJobScheduleMonthlyByIdCommandRequest) cmd).Id,
                                ((RemoveJobScheduleMonthlyByIdCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleMonthlyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // The weekly cases pass a DayOfWeek in place of the monthly Day and LastDay
                    // pair.
                    case CommandName.AddJobScheduleWeeklyByObject:
                        response.Add(new AddJobScheduleWeeklyByObjectCommandResult(
                            AddJobScheduleWeeklyByObject(
                                ((AddJobScheduleWeeklyByObjectCommandRequest) cmd).JobSchedule,
                                ((AddJobScheduleWeeklyByObjectCommandRequest) cmd).DayOfWeek,
                                ((AddJobScheduleWeeklyByObjectCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleWeeklyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.AddJobScheduleWeeklyById:
                        response.Add(new AddJobScheduleWeeklyByIdCommandResult(
                            AddJobScheduleWeeklyById(
                                ((AddJobScheduleWeeklyByIdCommandRequest) cmd).JobScheduleId,
                                ((AddJobScheduleWeeklyByIdCommandRequest) cmd).DayOfWeek,
                                ((AddJobScheduleWeeklyByIdCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleWeeklyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetJobScheduleWeeklyByObject:
                        response.Add(new GetJobScheduleWeeklyByObjectCommandResult(
                            GetJobScheduleWeeklyByObject(
                                ((GetJobScheduleWeeklyByObjectCommandRequest) cmd).JobSchedule)));
                        cmdResultFail = (((GetJobScheduleWeeklyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetJobScheduleWeeklyById:
                        response.Add(new GetJobScheduleWeeklyByIdCommandResult(
                            GetJobScheduleWeeklyById(
                                ((GetJobScheduleWeeklyByIdCommandRequest) cmd).JobScheduleId)));
                        cmdResultFail = (((GetJobScheduleWeeklyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetJobScheduleWeeklyByObject:
                        response.Add(new SetJobScheduleWeeklyByObjectCommandResult(
                            SetJobScheduleWeeklyByObject(
                                ((SetJobScheduleWeeklyByObjectCommandRequest) cmd).JobScheduleWeekly)));
                        cmdResultFail = (((SetJobScheduleWeeklyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetJobScheduleWeeklyById:
                        response.Add(new SetJobScheduleWeeklyByIdCommandResult(
                            SetJobScheduleWeeklyById(
                                ((SetJobScheduleWeeklyByIdCommandRequest) cmd).Id,
                                ((SetJobScheduleWeeklyByIdCommandRequest) cmd).DayOfWeek)));
                        cmdResultFail = (((SetJobScheduleWeeklyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleWeeklyByObject:
                        response.Add(new RemoveJobScheduleWeeklyByObjectCommandResult(
                            RemoveJobScheduleWeeklyByObject(
                                ((RemoveJobScheduleWeeklyByObjectCommandRequest) cmd).JobScheduleWeekly,
                                ((RemoveJobScheduleWeeklyByObjectCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleWeeklyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleWeeklyById:
                        response.Add(new RemoveJobScheduleWeeklyByIdCommandResult(
                            RemoveJobScheduleWeeklyById(
                                ((RemoveJobScheduleWeeklyByIdCommandRequest) cmd).Id,
                                ((RemoveJobScheduleWeeklyByIdCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleWeeklyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddPage sits here, far from the other content-edit cases, but it is still in
                    // the preload predicate and receives the shared batch. It passes DocumentId,
                    // SpecifiedPageId, Extension, PageIndex and the request's FileStream.
                    case CommandName.AddPage:
                        response.Add(
                            new AddPageCommandResult(
                                AddPage(
                                    batch,
                                    ((AddPageCommandRequest) cmd).DocumentId,
                                    ((AddPageCommandRequest) cmd).SpecifiedPageId,
                                    ((AddPageCommandRequest) cmd).Extension,
                                    ((AddPageCommandRequest) cmd).PageIndex,
                                    ((AddPageCommandRequest) cmd).FileStream, ((AddPageCommandRequest) cmd).UserToken)));
                        cmdResultFail = (((AddPageCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetManualQueueDefinitions takes no arguments. GetManualQueueDelta, next,
                    // takes only HighestId.
                    case CommandName.GetManualQueueDefinitions:
                        response.Add(new GetManualQueueDefinitionsCommandResult(GetManualQueueDefinitions()));
                        cmdResultFail = (((GetManualQueueDefinitionsCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetManualQueueDelta:
                        response.Add(new GetManualQueueDeltaCommandResult(GetManualQueueDelta(((GetManualQueueDeltaCommandRequest) cmd).HighestId )));
                        cmdResultFail = (((GetManualQueueDeltaCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SearchManualQueue passes ItemId, StepDefinitionId, EntryDateFrom,
                    // EntryDateTo, UserId, DisplayField and StepId, all from the request.
                    case CommandName.SearchManualQueue:
                        response.Add(
                            new SearchManualQueueCommandResult(
                                SearchManualQueue(
                                    ((SearchManualQueueCommandRequest) cmd).ItemId,
                                    ((SearchManualQueueCommandRequest) cmd).StepDefinitionId,
                                    ((SearchManualQueueCommandRequest) cmd).EntryDateFrom,
                                    ((SearchManualQueueCommandRequest) cmd).EntryDateTo,
                                    ((SearchManualQueueCommandRequest) cmd).UserId,
                                    ((SearchManualQueueCommandRequest) cmd).DisplayField,
                                    ((SearchManualQueueCommandRequest) cmd).StepId)));
                        cmdResultFail = (((SearchManualQueueCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetPageMetadata names the page by PageId only and applies ClassKey and
                    // MetaData within the shared batch.
                    case CommandName.SetPageMetadata:
                        response.Add(
                            new SetPageMetadataCommandResult(
                                SetPageMetadata(
                                    batch,
                                    ((SetPageMetadataCommandRequest) cmd).PageId,
                                    ((SetPageMetadataCommandRequest) cmd).ClassKey,
                                    ((SetPageMetadataCommandRequest) cmd).MetaData,
                                    ((SetPageMetadataCommandRequest) cmd).UserToken)));

                        cmdResultFail = (((SetPageMetadataCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // UnlockBatch passes UnlockWorker, UnlockUser and the token from the request.
                    // Its final argument is fixed at false here, so no request can change it.
                    case CommandName.UnlockBatch:
                        response.Add(new UnlockBatchCommandResult(
                            UnlockBatch(
                                ((UnlockBatchCommandRequest)cmd).BatchId,
                                ((UnlockBatchCommandRequest)cmd).UnlockWorker,
                                ((UnlockBatchCommandRequest) cmd).UnlockUser,
                                ((UnlockBatchCommandRequest)cmd).UserToken, false)));
                        cmdResultFail = (((UnlockBatchCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // RemoveDocumentMetadata names the document by DocumentId and removes the
                    // given Keys under ClassKey within the shared batch.
                    case CommandName.RemoveDocumentMetadata:
                        response.Add(
                            new RemoveDocumentMetadataCommandResult(
                                RemoveDocumentMetadata(
                                    batch,
                                    ((RemoveDocumentMetadataCommandRequest) cmd).DocumentId,
                                    ((RemoveDocumentMetadataCommandRequest) cmd).ClassKey,
                                    ((RemoveDocumentMetadataCommandRequest)cmd).Keys, 
                                    ((RemoveDocumentMetadataCommandRequest)cmd).UserToken)));

                        cmdResultFail = (((RemoveDocumentMetadataCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // GetLogs passes only StartRange and EndRange.
                    case CommandName.GetLogs:
                        response.Add(
                            new GetLogsCommandResult(GetLogs(((GetLogsCommandRequest) cmd).StartRange,
                                ((GetLogsCommandRequest) cmd).EndRange)));
                        cmdResultFail = (((GetLogsCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // InsertLogEntry passes EntryDate, Level, Message, MachineName, ServiceName,
                    // ServiceType, Code and Cluster, all taken from the request.
                    case CommandName.InsertLogEntry:
                        response.Add(new InsertLogEntryCommandResult(InsertLogEntry(((InsertLogEntryCommandRequest)cmd).EntryDate, ((InsertLogEntryCommandRequest)cmd).Level, ((InsertLogEntryCommandRequest) cmd).Message,
                                    ((InsertLogEntryCommandRequest)cmd).MachineName, ((InsertLogEntryCommandRequest) cmd).ServiceName, ((InsertLogEntryCommandRequest) cmd).ServiceType,
                                    ((InsertLogEntryCommandRequest) cmd).Code, ((InsertLogEntryCommandRequest)cmd).Cluster)));
                        cmdResultFail = (((InsertLogEntryCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddRole passes DefaultWorkflowThreads, DefaultPollingInterval, Name and
                    // DefaultJobThreads in that order.
                    case CommandName.AddRole:
                        response.Add(
                            new AddRoleCommandResult(
                                AddRole(
                                    ((AddRoleCommandRequest) cmd).DefaultWorkflowThreads,
                                    ((AddRoleCommandRequest) cmd).DefaultPollingInterval,
                                    ((AddRoleCommandRequest) cmd).Name,
                                    ((AddRoleCommandRequest) cmd).DefaultJobThreads)));
                        cmdResultFail = (((AddRoleCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveRole:
                        response.Add(new RemoveRoleCommandResult(
                            RemoveRole(
                                ((RemoveRoleCommandRequest) cmd).Role)));
                        cmdResultFail = (((RemoveRoleCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddJobSchedule passes Name, DisplayName, SpecifiedId, Description and
                    // SystemCreated.
                    case CommandName.AddJobSchedule:
                        response.Add(new AddJobScheduleCommandResult(
                            AddJobSchedule(
                                ((AddJobScheduleCommandRequest) cmd).Name,
                                ((AddJobScheduleCommandRequest) cmd).DisplayName,
                                ((AddJobScheduleCommandRequest) cmd).SpecifiedId,
                                ((AddJobScheduleCommandRequest) cmd).Description,
                                ((AddJobScheduleCommandRequest) cmd).SystemCreated)));
                        cmdResultFail = (((AddJobScheduleCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetJobSchedule passes IncludeDeleted and IncludeSysCreated along with Id,
                    // Name and DisplayName.
                    case CommandName.GetJobSchedule:
                        response.Add(new GetJobScheduleCommandResult(
                            GetJobSchedule(
                                ((GetJobScheduleCommandRequest) cmd).Id,
                                ((GetJobScheduleCommandRequest) cmd).Name,
                                ((GetJobScheduleCommandRequest) cmd).DisplayName,
                                ((GetJobScheduleCommandRequest) cmd).IncludeDeleted,
                                ((GetJobScheduleCommandRequest) cmd).IncludeSysCreated)));
                        cmdResultFail = (((GetJobScheduleCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleById:
                        response.Add(new RemoveJobScheduleByIdCommandResult(
                            RemoveJobScheduleById(
                                ((RemoveJobScheduleByIdCommandRequest) cmd).JobScheduleId,
                                ((RemoveJobScheduleByIdCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    case CommandName.AddJobScheduleDailyByObject:
                        response.Add(new AddJobScheduleDailyByObjectCommandResult(
                            AddJobScheduleDailyByObject(
                                ((AddJobScheduleDailyByObjectCommandRequest) cmd).JobSchedule,
                                ((AddJobScheduleDailyByObjectCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleDailyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // AddJobScheduleDailyById passes StartTime and EndTime as well as separate
                    // hour, minute and second parts for each, plus SpecifiedId.
                    // AddJobScheduleDailyByObject, above, passes only the schedule and
                    // SpecifiedId.
                    case CommandName.AddJobScheduleDailyById:
                        response.Add(new AddJobScheduleDailyByIdCommandResult(
                            AddJobScheduleDailyById(
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).JobScheduleId,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).StartTime,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).EndTime,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).StartHour,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).StartMinute,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).StartSecond,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).EndHour,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).EndMinute,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).EndSecond,
                                ((AddJobScheduleDailyByIdCommandRequest) cmd).SpecifiedId)));
                        cmdResultFail = (((AddJobScheduleDailyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // Both daily Get cases pass an Id and IncludeDeleted in addition to the
                    // schedule or its id.
                    case CommandName.GetJobScheduleDailyByObject:
                        response.Add(new GetJobScheduleDailyByObjectCommandResult(
                            GetJobScheduleDailyByObject(
                                ((GetJobScheduleDailyByObjectCommandRequest) cmd).JobSchedule,
                                ((GetJobScheduleDailyByObjectCommandRequest) cmd).Id,
                                ((GetJobScheduleDailyByObjectCommandRequest) cmd).IncludeDeleted)));
                        cmdResultFail = (((GetJobScheduleDailyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    case CommandName.GetJobScheduleDailyById:
                        response.Add(new GetJobScheduleDailyByIdCommandResult(
                            GetJobScheduleDailyById(
                                ((GetJobScheduleDailyByIdCommandRequest) cmd).JobScheduleId,
                                ((GetJobScheduleDailyByIdCommandRequest) cmd).Id,
                                ((GetJobScheduleDailyByIdCommandRequest) cmd).IncludeDeleted)));
                        cmdResultFail = (((GetJobScheduleDailyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetJobScheduleDailyByObject:
                        response.Add(new SetJobScheduleDailyByObjectCommandResult(
                            SetJobScheduleDailyByObject(
                                ((SetJobScheduleDailyByObjectCommandRequest) cmd).JobScheduleDaily)));
                        cmdResultFail = (((SetJobScheduleDailyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetJobScheduleDailyById passes the same start and end values as the daily
                    // Add, minus SpecifiedId.
                    case CommandName.SetJobScheduleDailyById:
                        response.Add(new SetJobScheduleDailyByIdCommandResult(
                            SetJobScheduleDailyById(
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).Id,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).StartTime,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).EndTime,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).StartHour,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).StartMinute,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).StartSecond,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).EndHour,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).EndMinute,
                                ((SetJobScheduleDailyByIdCommandRequest) cmd).EndSecond)));
                        cmdResultFail = (((SetJobScheduleDailyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleDailyByObject:
                        response.Add(new RemoveJobScheduleDailyByObjectCommandResult(
                            RemoveJobScheduleDailyByObject(
                                ((RemoveJobScheduleDailyByObjectCommandRequest) cmd).JobScheduleDaily,
                                ((RemoveJobScheduleDailyByObjectCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleDailyByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScheduleDailyById:
                        response.Add(new RemoveJobScheduleDailyByIdCommandResult(
                            RemoveJobScheduleDailyById(
                                ((RemoveJobScheduleDailyByIdCommandRequest) cmd).Id,
                                ((RemoveJobScheduleDailyByIdCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleDailyByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    case CommandName.SetJobScheduleByObject:
                        response.Add(new SetJobScheduleByObjectCommandResult(
                            SetJobScheduleByObject(
                                ((SetJobScheduleByObjectCommandRequest) cmd).JobSchedule)));
                        cmdResultFail = (((SetJobScheduleByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetJobScheduleById changes Name and DisplayName for the given JobScheduleId.
                    case CommandName.SetJobScheduleById:
                        response.Add(new SetJobScheduleByIdCommandResult(
                            SetJobScheduleById(
                                ((SetJobScheduleByIdCommandRequest) cmd).JobScheduleId,
                                ((SetJobScheduleByIdCommandRequest) cmd).Name,
                                ((SetJobScheduleByIdCommandRequest) cmd).DisplayName)));
                        cmdResultFail = (((SetJobScheduleByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    case CommandName.RemoveJobScheduleByObject:
                        response.Add(new RemoveJobScheduleByObjectCommandResult(
                            RemoveJobScheduleByObject(
                                ((RemoveJobScheduleByObjectCommandRequest) cmd).JobSchedule,
                                ((RemoveJobScheduleByObjectCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScheduleByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // The two job-script Add cases differ only in ParameterDefinition here versus
                    // ParameterList next. Both pass IsChildScript last.
                    case CommandName.AddJobScriptSerializedParameter:
                        response.Add(new AddJobScriptSerializedParameterCommandResult(
                            AddJobScriptSerializedParameter(
                                ((AddJobScriptSerializedParameterCommandRequest) cmd).Name,
                                ((AddJobScriptSerializedParameterCommandRequest) cmd).ScriptBlock,
                                ((AddJobScriptSerializedParameterCommandRequest) cmd).DisplayName,
                                ((AddJobScriptSerializedParameterCommandRequest) cmd).JobType,
                                ((AddJobScriptSerializedParameterCommandRequest) cmd).JobScope,
                                ((AddJobScriptSerializedParameterCommandRequest) cmd).ParameterDefinition, ((AddJobScriptSerializedParameterCommandRequest) cmd).IsChildScript)));
                        cmdResultFail = (((AddJobScriptSerializedParameterCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.AddJobScriptParameter:
                        response.Add(new AddJobScriptParameterCommandResult(
                            AddJobScriptParameter(
                                ((AddJobScriptParameterCommandRequest) cmd).Name,
                                ((AddJobScriptParameterCommandRequest) cmd).ScriptBlock,
                                ((AddJobScriptParameterCommandRequest) cmd).DisplayName,
                                ((AddJobScriptParameterCommandRequest) cmd).JobType,
                                ((AddJobScriptParameterCommandRequest) cmd).JobScope,
                                ((AddJobScriptParameterCommandRequest) cmd).ParameterList, ((AddJobScriptParameterCommandRequest) cmd).IsChildScript)));
                        cmdResultFail = (((AddJobScriptParameterCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // GetJobScript passes Id, Name, IncludeDeleted and JobType.
                    case CommandName.GetJobScript:
                        response.Add(new GetJobScriptCommandResult(
                            GetJobScript(
                                ((GetJobScriptCommandRequest) cmd).Id,
                                ((GetJobScriptCommandRequest) cmd).Name,
                                ((GetJobScriptCommandRequest) cmd).IncludeDeleted,
                                ((GetJobScriptCommandRequest) cmd).JobType)));
                        cmdResultFail = (((GetJobScriptCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetJobScriptByObject:
                        response.Add(new SetJobScriptByObjectCommandResult(
                            SetJobScriptByObject(
                                ((SetJobScriptByObjectCommandRequest) cmd).JobScript)));
                        cmdResultFail = (((SetJobScriptByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetJobScriptById passes Id, Name, DisplayName, ScriptBlock, JobType and
                    // JobScope from the request.
                    case CommandName.SetJobScriptById:
                        response.Add(new SetJobScriptByIdCommandResult(
                            SetJobScriptById(
                                ((SetJobScriptByIdCommandRequest) cmd).Id,
                                ((SetJobScriptByIdCommandRequest) cmd).Name,
                                ((SetJobScriptByIdCommandRequest) cmd).DisplayName,
                                ((SetJobScriptByIdCommandRequest) cmd).ScriptBlock,
                                ((SetJobScriptByIdCommandRequest) cmd).JobType,
                                ((SetJobScriptByIdCommandRequest) cmd).JobScope)));
                        cmdResultFail = (((SetJobScriptByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetJobScriptParameter passes only the request's ParameterList.
                    case CommandName.SetJobScriptParameter:
                        response.Add(new SetJobScriptParameterCommandResult(
                            SetJobScriptParameter(
                                ((SetJobScriptParameterCommandRequest) cmd).ParameterList)));
                        cmdResultFail = (((SetJobScriptParameterCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetJobScriptSerializedParameter is called with no arguments. The request
                    // only selects this branch.
                    case CommandName.SetJobScriptSerializedParameter:
                        response.Add(new SetJobScriptSerializedParameterCommandResult(
                            SetJobScriptSerializedParameter()));
                        cmdResultFail = (((SetJobScriptSerializedParameterCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScriptByObject:
                        response.Add(new RemoveJobScriptByObjectCommandResult(
                            RemoveJobScriptByObject(
                                ((RemoveJobScriptByObjectCommandRequest) cmd).JobScript,
                                ((RemoveJobScriptByObjectCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScriptByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveJobScriptById:
                        response.Add(new RemoveJobScriptByIdCommandResult(
                            RemoveJobScriptById(
                                ((RemoveJobScriptByIdCommandRequest) cmd).Id,
                                ((RemoveJobScriptByIdCommandRequest) cmd).Permanent)));
                        cmdResultFail = (((RemoveJobScriptByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddScheduledJobByObject passes the JobScript and JobSchedule objects.
                    // AddScheduledJobById, next, passes JobScriptId and JobScheduleId instead, and
                    // in a different position. The remaining values, from Name through
                    // SystemCreated, are the same.
                    case CommandName.AddScheduledJobByObject:
                        response.Add(new AddScheduledJobByObjectCommandResult(
                            AddScheduledJobByObject(
                                ((AddScheduledJobByObjectCommandRequest) cmd).JobScript,
                                ((AddScheduledJobByObjectCommandRequest) cmd).Name,
                                ((AddScheduledJobByObjectCommandRequest) cmd).JobSchedule,
                                ((AddScheduledJobByObjectCommandRequest) cmd).DisplayName,
                                ((AddScheduledJobByObjectCommandRequest) cmd).NextRuntime,
                                ((AddScheduledJobByObjectCommandRequest) cmd).RunNow,
                                ((AddScheduledJobByObjectCommandRequest) cmd).ParameterList,
                                ((AddScheduledJobByObjectCommandRequest) cmd).Parameters,
                                ((AddScheduledJobByObjectCommandRequest) cmd).Limiter,
                                ((AddScheduledJobByObjectCommandRequest) cmd).Enabled,
                                ((AddScheduledJobByObjectCommandRequest) cmd).SpecifiedId,
                                ((AddScheduledJobByObjectCommandRequest) cmd).SystemCreated)));
                        cmdResultFail = (((AddScheduledJobByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.AddScheduledJobById:
                        response.Add(new AddScheduledJobByIdCommandResult(
                            AddScheduledJobById(((AddScheduledJobByIdCommandRequest) cmd).JobScriptId,
                                ((AddScheduledJobByIdCommandRequest) cmd).JobScheduleId,
                                ((AddScheduledJobByIdCommandRequest) cmd).Name,
                                ((AddScheduledJobByIdCommandRequest) cmd).DisplayName,
                                ((AddScheduledJobByIdCommandRequest) cmd).NextRuntime,
                                ((AddScheduledJobByIdCommandRequest) cmd).RunNow,
                                ((AddScheduledJobByIdCommandRequest) cmd).ParameterList,
                                ((AddScheduledJobByIdCommandRequest) cmd).Parameters,
                                ((AddScheduledJobByIdCommandRequest) cmd).Limiter,
                                ((AddScheduledJobByIdCommandRequest) cmd).Enabled,
                                ((AddScheduledJobByIdCommandRequest) cmd).SpecifiedId,
                                ((AddScheduledJobByIdCommandRequest) cmd).SystemCreated
                                )));
                        cmdResultFail = (((AddScheduledJobByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // Both GetScheduledJob cases pass the script and schedule, an Id,
                    // ParameterList, Parameters and Type.
                    case CommandName.GetScheduledJobByObject:
                        response.Add(new GetScheduledJobByObjectCommandResult(
                            GetScheduledJobByObject(((GetScheduledJobByObjectCommandRequest) cmd).JobScript,
                                ((GetScheduledJobByObjectCommandRequest) cmd).JobSchedule,
                                ((GetScheduledJobByObjectCommandRequest) cmd).Id,
                                ((GetScheduledJobByObjectCommandRequest) cmd).ParameterList,
                                ((GetScheduledJobByObjectCommandRequest) cmd).Parameters,
                                ((GetScheduledJobByObjectCommandRequest) cmd).Type)));
                        cmdResultFail = (((GetScheduledJobByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetScheduledJobById:
                        response.Add(new GetScheduledJobByIdCommandResult(
                            GetScheduledJobById(
                                ((GetScheduledJobByIdCommandRequest) cmd).JobScriptId,
                                ((GetScheduledJobByIdCommandRequest) cmd).JobScheduleId,
                                ((GetScheduledJobByIdCommandRequest) cmd).Id,
                                ((GetScheduledJobByIdCommandRequest) cmd).ParameterList,
                                ((GetScheduledJobByIdCommandRequest) cmd).Parameters,
                                ((GetScheduledJobByIdCommandRequest) cmd).Type)));
                        cmdResultFail = (((GetScheduledJobByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetScheduledJobByObject:
                        response.Add(new SetScheduledJobByObjectCommandResult(
                            SetScheduledJobByObject(
                                ((SetScheduledJobByObjectCommandRequest) cmd).ScheduledJob)));
                        cmdResultFail = (((SetScheduledJobByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetScheduledJobById passes every editable field from the request, including
                    // Status, Enabled, ScriptBlock and JobScheduleId.
                    case CommandName.SetScheduledJobById:
                        response.Add(new SetScheduledJobByIdCommandResult(
                            SetScheduledJobById(
                                ((SetScheduledJobByIdCommandRequest) cmd).ScheduledJobId,
                                ((SetScheduledJobByIdCommandRequest) cmd).DisplayName,
                                ((SetScheduledJobByIdCommandRequest) cmd).NextRuntime,
                                ((SetScheduledJobByIdCommandRequest) cmd).RunNow,
                                ((SetScheduledJobByIdCommandRequest) cmd).ParameterList,
                                ((SetScheduledJobByIdCommandRequest) cmd).Parameters,
                                ((SetScheduledJobByIdCommandRequest) cmd).Limiter,
                                ((SetScheduledJobByIdCommandRequest) cmd).Status,
                                ((SetScheduledJobByIdCommandRequest) cmd).Enabled,
                                ((SetScheduledJobByIdCommandRequest) cmd).ScriptBlock,
                                ((SetScheduledJobByIdCommandRequest) cmd).JobScheduleId,
                                ((SetScheduledJobByIdCommandRequest) cmd).SystemCreated)));
                        cmdResultFail = (((SetScheduledJobByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveScheduledJobByObject:
                        response.Add(new RemoveScheduledJobByObjectCommandResult(
                            RemoveScheduledJobByObject(
                                ((RemoveScheduledJobByObjectCommandRequest) cmd).ScheduledJob)));
                        cmdResultFail = (((RemoveScheduledJobByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // AddHold passes a SpecifiedGuid, Name, DisplayName, VerifyHoldScript,
                    // PostHoldScript and HoldVerifyInterval.
                    case CommandName.AddHold:
                        response.Add(new AddHoldCommandResult(
                            AddHold(((AddHoldCommandRequest) cmd).SpecifiedGuid,
                                ((AddHoldCommandRequest) cmd).Name,
                                ((AddHoldCommandRequest) cmd).DisplayName,
                                ((AddHoldCommandRequest) cmd).VerifyHoldScript,
                                ((AddHoldCommandRequest) cmd).PostHoldScript,
                                ((AddHoldCommandRequest) cmd).HoldVerifyInterval)));
                        cmdResultFail = (((AddHoldCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.GetHold:
                        response.Add(new GetHoldCommandResult(
                            GetHold(((GetHoldCommandRequest) cmd).HoldId,
                                ((GetHoldCommandRequest) cmd).Name,
                                ((GetHoldCommandRequest) cmd).DisplayName)));
                        cmdResultFail = (((GetHoldCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetHoldByObject and SetHoldById, next, take the same editable fields. Name
                    // is not among them, so these cases cannot rename a hold.
                    case CommandName.SetHoldByObject:
                        response.Add(new SetHoldByObjectCommandResult(
                            SetHoldByObject(
                                ((SetHoldByObjectCommandRequest) cmd).Hold,
                                ((SetHoldByObjectCommandRequest) cmd).DisplayName,
                                ((SetHoldByObjectCommandRequest) cmd).VerifyHoldScript,
                                ((SetHoldByObjectCommandRequest) cmd).PostHoldScript,
                                ((SetHoldByObjectCommandRequest) cmd).HoldVerifyInterval)));
                        cmdResultFail = (((SetHoldByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.SetHoldById:
                        response.Add(new SetHoldByIdCommandResult(
                            SetHoldById(
                                ((SetHoldByIdCommandRequest) cmd).HoldId,
                                ((SetHoldByIdCommandRequest) cmd).DisplayName,
                                ((SetHoldByIdCommandRequest) cmd).VerifyHoldScript,
                                ((SetHoldByIdCommandRequest) cmd).PostHoldScript,
                                ((SetHoldByIdCommandRequest) cmd).HoldVerifyInterval)));
                        cmdResultFail = (((SetHoldByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveHoldByObject:
                        response.Add(new RemoveHoldByObjectCommandResult(
                            RemoveHoldByObject(
                                ((RemoveHoldByObjectCommandRequest) cmd).Hold)));
                        cmdResultFail = (((RemoveHoldByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    case CommandName.RemoveHoldById:
                        response.Add(new RemoveHoldByIdCommandResult(
                            RemoveHoldById(
                                ((RemoveHoldByIdCommandRequest) cmd).HoldId)));
                        cmdResultFail = (((RemoveHoldByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // ReleaseHoldById works on a BatchId with Error and ErrorMessage. It acts
                    // outside the shared batch object, and the hold release is not in the preload
                    // predicate.
                    case CommandName.ReleaseHoldById:
                        response.Add(new ReleaseHoldByIdCommandResult(
                            ReleaseHoldById(
                                ((ReleaseHoldByIdCommandRequest) cmd).BatchId,
                                ((ReleaseHoldByIdCommandRequest) cmd).Error,
                                ((ReleaseHoldByIdCommandRequest) cmd).ErrorMessage)));
                        cmdResultFail = (((ReleaseHoldByIdCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // ReleaseHoldByObject takes the Batch object from its own request, not the
                    // preloaded one.
                    case CommandName.ReleaseHoldByObject:
                        response.Add(new ReleaseHoldByObjectCommandResult(
                            ReleaseHoldByObject(
                                ((ReleaseHoldByObjectCommandRequest) cmd).Batch,
                                ((ReleaseHoldByObjectCommandRequest) cmd).Error,
                                ((ReleaseHoldByObjectCommandRequest) cmd).ErrorMessage)));
                        cmdResultFail = (((ReleaseHoldByObjectCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetWorkItem passes the WorkItem and a Status.
                    case CommandName.SetWorkItem:
                        response.Add(new SetWorkItemCommandResult(
                            SetWorkItem(
                                ((SetWorkItemCommandRequest) cmd).WorkItem, ((SetWorkItemCommandRequest) cmd).Status)));
                        cmdResultFail = (((SetWorkItemCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // SetWorkQueue passes a group of ...Set values and a matching group of
                    // ...Where values in fixed positions, then the lock timestamps,
                    // ScheduledDeletion and hold values. The argument order must match the method
                    // signature exactly.
                    case CommandName.SetWorkQueue:
                        response.Add(new SetWorkQueueCommandResult(
                            SetWorkQueue(
                                ((SetWorkQueueCommandRequest) cmd).UserIdSet,
                                ((SetWorkQueueCommandRequest) cmd).WorkerIdSet,
                                ((SetWorkQueueCommandRequest) cmd).CacheDatabaseIdSet,
                                ((SetWorkQueueCommandRequest) cmd).StepIdSet,
                                ((SetWorkQueueCommandRequest) cmd).RoleIdSet,
                                ((SetWorkQueueCommandRequest) cmd).DueDateSet,
                                ((SetWorkQueueCommandRequest) cmd).StatusSet,
                                ((SetWorkQueueCommandRequest) cmd).WorkItemTypeSet,
                                ((SetWorkQueueCommandRequest) cmd).CachePathIdSet,
                                ((SetWorkQueueCommandRequest) cmd).ItemIdSet,
                                ((SetWorkQueueCommandRequest) cmd).StepActiveSet,
                                ((SetWorkQueueCommandRequest) cmd).SuspendedSet,
                                ((SetWorkQueueCommandRequest) cmd).UserIdWhere,
                                ((SetWorkQueueCommandRequest) cmd).WorkerIdWhere,
                                ((SetWorkQueueCommandRequest) cmd).CacheDatabaseIdWhere,
                                ((SetWorkQueueCommandRequest) cmd).StepIdWhere,
                                ((SetWorkQueueCommandRequest) cmd).RoleIdWhere,
                                ((SetWorkQueueCommandRequest) cmd).DueDateFromWhere,
                                ((SetWorkQueueCommandRequest) cmd).DueDateToWhere,
                                ((SetWorkQueueCommandRequest) cmd).StatusWhere,
                                ((SetWorkQueueCommandRequest) cmd).WorkItemTypeWhere,
                                ((SetWorkQueueCommandRequest) cmd).CachePathIdWhere,
                                ((SetWorkQueueCommandRequest) cmd).ItemIdWhere,
                                ((SetWorkQueueCommandRequest) cmd).StepActiveWhere,
                                ((SetWorkQueueCommandRequest) cmd).SuspendedWhere,
                                ((SetWorkQueueCommandRequest) cmd).WorkerWorkerLockTimeStamp,
                                ((SetWorkQueueCommandRequest) cmd).UserLockTimeStamp,
                                ((SetWorkQueueCommandRequest) cmd).ScheduledDeletion,
                                ((SetWorkQueueCommandRequest) cmd).HoldId,
                                ((SetWorkQueueCommandRequest) cmd).HoldStatus,
                                ((SetWorkQueueCommandRequest) cmd).ScheduledHoldVerification)));
                        cmdResultFail = (((SetWorkQueueCommandResult) response.Last()).OperationResult.State != 0);
                        break;
                    // DeleteWorkQueue passes only ItemId.
                    case CommandName.DeleteWorkQueue:
                        response.Add(new DeleteWorkQueueCommandResult(
                            DeleteWorkQueue(
                                ((DeleteWorkQueueCommandRequest) cmd).ItemId)));
                        cmdResultFail = (((DeleteWorkQueueCommandResult) response.Last()).OperationResult.State != 0);
                        break;

                    // An unrecognised Command adds no result and leaves the failure flag as it
                    // was, so the response becomes shorter than the request list.
                    default:
                        break;
                }
            }
            // The list holds results for every request that ran, including a failing last one. It
            // is returned whether the loop finished or stopped early under stopOnError.
            return
                response;
        }
    }
}

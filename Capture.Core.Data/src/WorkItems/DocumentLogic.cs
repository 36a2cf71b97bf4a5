/*
 * Manages the documents inside a batch: adding, reordering or moving, listing, setting status,
 * removing, copying and bumping versions. Each public method unwraps its ApiParameter arguments
 * and records an ArgumentNullException for every missing required object before returning early.
 * Exceptions thrown later are caught and added to the returned ApiReturn rather than propagated.
 * The batch's _documents list is the shared state, and ResetIndex renumbers each document's Index
 * to match its list position after every insert or removal. Move hands cross-batch moves to Copy,
 * which copies metadata, files and pages through the sibling logic classes, while Remove deletes
 * pages and merges change-tracking metadata into the batch before detaching the document.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ApiGenerator.Contracts.Objects;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;
using Capture.Core.Data.Contracts;
using Alphaleonis.Win32.Filesystem;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using System.Data.SqlClient;

namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// Static operations exposed as generated API commands, each returning an ApiReturn that
    /// carries either a payload or the collected errors.
    /// </summary>
    [GenerateApi(ApiTarget.KL_Portability_Batch)]
    public class DocumentLogic
    {
        /// <summary>
        /// Creates a document with status New and version 1 in the given batch, optionally at a
        /// position, then copies any input files given by path into the document's cache folder.
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "Document")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<Api.WorkItems.Document> Add([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster,
                                                 [Required]
                                                 [Pipeline]
                                                 ApiParameter<Api.WorkItems.Batch> batch,
                                                 ApiParameter<Guid?> specifiedGuid,
                                                 ApiParameter<int?> index,
                                                 [ParamSet("ByPath")]
                                                 ApiParameter<string[]> filePaths,
                                                 [ParamSet("ByStream")]
                                                 ApiParameter<System.IO.Stream[]> fileStreams,
                                                 [ParamSet("ByStream")]
                                                 ApiParameter<string[]> fileNames,
                                                 [ParamSet("ByStream")]
                                                 ApiParameter<string[]> fileExtensions)
        {
            // Callers are expected to check HasErrors on the result; Payload is only assigned once
            // every step has succeeded.
            var ret = new ApiReturn<Api.WorkItems.Document>();
            try
            {
                var cfg = cluster.GetApiParameterValue();
                var btch = batch.GetApiParameterValue();
                var spcfiedGuid = specifiedGuid.GetApiParameterValue();
                // A missing index becomes -1, which means append to the end of the batch.
                var indx = index.GetApiParameterValue(-1);

                var fPaths = filePaths.GetApiParameterValue();
                var fStreams = fileStreams.GetApiParameterValue();
                var fNames = fileNames.GetApiParameterValue();
                var fExts = fileExtensions.GetApiParameterValue();

                // Both null checks run before returning, so a caller missing both arguments gets
                // both errors in one result.
                if (cfg == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (btch == null)
                {
                    ret.AddError(new ArgumentNullException("batch"));
                }
                if (ret.HasErrors())
                {
                    return ret;
                }

                // A read-only batch throws here; the catch below turns that into an error on ret,
                // and nothing has been changed yet.
                Logic.ThrowIfReadonly(btch._ReadOnly);

                Api.WorkItems.Document document = null;
                // The new document shares the batch's cache database and cache path, which the
                // file copy below relies on. Its Id is the caller's Guid when given, otherwise a
                // fresh one.
                var newDoc = new Api.WorkItems.Document
                {
                    Id = spcfiedGuid == null ? System.Guid.NewGuid() : (Guid)spcfiedGuid,
                    CacheDatabase = btch.CacheDatabase,
                    CachePath = btch.CachePath,
                    _files = new List<Api.WorkItems.DocumentFile>(),
                    _ReadOnly = false,
                    Status = ItemStatus.New,
                    Version = 1,
                    _parentBatchId = btch.Id,
                };
                document = newDoc;

                // An index of 0 on a batch holding three documents puts the new one first, and
                // ResetIndex then renumbers all four as 0 to 3. An index larger than the list
                // count makes Insert throw, and the catch reports that as an error.
                if (indx != null && indx > -1 && index != null)
                {
                    btch._documents.Insert(indx.Value, document);
                } else
                {
                    btch._documents.Add(document);
                }
                // Keeps each document's Index equal to its position in the batch list.
                ResetIndex(btch._documents);

                // The by-path branch is taken only when no streams were supplied.
                if (fStreams == null && fPaths != null)
                {
                    foreach (var fp in fPaths)
                    {
                        var file = FileSystem.FileInfoRetry(fp);

                        var docFileId = Guid.NewGuid();
                        var docCachePathImages = Path.Combine(document.CachePath.CacheRoot, document.Id.ToString());
                        var docFilename = Path.Combine(docCachePathImages, file.Name);

                        // The per-document folder is created on the first file and reused for the
                        // rest.
                        if (!Directory.Exists(docCachePathImages))
                        {
                            FileSystem.CreateDirectoryRetry(docCachePathImages);
                        }

                        // If a copy fails, the document is taken back out of the batch and the
                        // remaining documents are renumbered, so the batch is not left holding a
                        // partially built document.
                        if (!FileSystem.CopyFileRetry(fp, docFilename))
                        {
                            ret.AddError(new Exception(string.Format("Failed to copy file {0} to {1}", fp, docFilename)));
                            btch._documents.Remove(document);
                            ResetIndex(btch._documents);
                            return ret;
                        }

                        // Every copied file is recorded on the document as an Input file, pointing
                        // at its cached location.
                        var docFile = new Api.WorkItems.DocumentFile
                        {
                            Id = docFileId,
                            DocumentId = document.Id,
                            Extension = file.Extension,
                            Location = docFilename,
                            FileName = file.Name,
                            Type = DocumentFileType.Input,
                        };
                        document._files.Add(docFile);
                    }
                }
                else if (fStreams != null && fPaths == null)
                {
                    for (var i = 0; i < fNames.Length; i++)
                    {
                    }
                }

                // With no CoreDB the cluster id is logged as an empty string; when Pages is null
                // the page count is logged as 0.
                var clusterId = cfg.CoreDB != null ? cfg.CoreDB.Id : "";
                var pageCount = document.Pages != null ? document.Pages.Count() : 0;
                // Records the document status change together with the batch's status, lock token
                // and, when present, its activity and activity process. When those are missing,
                // the ids are null and the names are empty strings.
                EventSources.LogWorkItemStatusChange(Codes.Core_CoreService_DocumentStatusChanged, btch.Id, btch.Status, 
                    clusterId, document.Id, 1, document.Status, btch.LockedUserToken, 
                    pageCount, btch.Activity == null ? (Guid?)null : btch.Activity.Id, 
                    btch.Activity == null ? "" : btch.Activity.Name, btch.ActivityProcess == null ? (Guid?)null : btch.ActivityProcess.Id, 
                    btch.ActivityProcess == null ? "" : btch.ActivityProcess.Name, null);
                ret.Payload = document;
            }
            catch (Exception e)
            {
                // Exceptions from file access, insertion or logging all end up here as errors on
                // the result.
                ret.AddError(e);
            }
            return ret;
        }

        /// <summary>
        /// Reorders a document within its batch, or moves it to another batch by copying it there
        /// and then removing it from the source. The source batch is returned as the payload.
        /// </summary>
        [ApiMethod(Verb = "Move", Noun = "Document")]
        public static ApiReturn<Api.WorkItems.Batch> Move([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster,
                                            [Pipeline][Required]ApiParameter<Api.WorkItems.Batch> fromBatch,
                                            [Pipeline][Required]ApiParameter<Api.WorkItems.Document> document,
                                            ApiParameter<Api.WorkItems.Batch> toBatch,
                                            ApiParameter<int?> newLocation)
        {
            var ret = new ApiReturn<Api.WorkItems.Batch>();
            try
            {
                var cfg = cluster.GetApiParameterValue();
                var fromBtch = fromBatch.GetApiParameterValue();
                var doc = document.GetApiParameterValue();
                var toBtch = toBatch.GetApiParameterValue();
                var newLoc = newLocation.GetApiParameterValue();

                if (cfg == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (fromBtch == null)
                {
                    ret.AddError(new ArgumentNullException("fromBatch"));
                }
                if (doc == null)
                {
                    ret.AddError(new ArgumentNullException("document"));
                }
                if (ret.HasErrors())
                {
                    return ret;
                }

                // When the target is a different batch and no position is given, the document goes
                // to the end of the target's current list.
                if (toBtch != null && toBtch.Id != fromBtch.Id)
                {
                    newLoc = newLoc ?? toBtch.Documents.Count;
                }

                // Only the source batch is checked for read-only here; Copy checks the document
                // itself.
                Logic.ThrowIfReadonly(fromBtch._ReadOnly);
                // For a same-batch move the position applies after the removal. With [A,B,C],
                // moving A to 2 first leaves [B,C], and the insert then gives [B,C,A]. A null
                // position appends.
                if (toBtch == null || toBtch.Id == fromBtch.Id)
                {
                    fromBtch._documents.Remove(doc);
                    fromBtch._documents.Insert(newLoc ?? fromBtch._documents.Count, doc);
                    ResetIndex(fromBtch._documents);
                }
                else
                {
                    // newLoc is never null at this point because it was defaulted above for the
                    // cross-batch case. Copy receives a new Document wrapper built from doc, and
                    // no specified document or page ids.
                    var copyRet = Copy(cluster, fromBtch, new Api.WorkItems.Document(doc), new ApiParameter<Guid?>(), newLoc.Value, new ApiParameter<List<Guid>>(), toBtch);
                    ret.AppendOutputRecords(copyRet.OutputRecords);
                    // If the copy fails, the source batch is left unchanged and the copy's records
                    // are returned with the errors.
                    if (copyRet.HasErrors())
                    {
                        return ret;
                    }
                    // The source document is removed only after the copy into the target batch has
                    // succeeded.
                    fromBtch._documents.Remove(doc);
                }
                ResetIndex(fromBtch._documents);
                ret.Payload = fromBtch;
            }
            catch (Exception e)
            {
                ret.AddError(e);
            }

            return ret;
        }

        /// <summary>
        /// Lists the documents of a batch, optionally restricted to one Id. Documents with a
        /// negative Index are treated as removed and are left out unless includeRemoved is true.
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "Document")]
        public static ApiReturn<Api.WorkItems.Document[]> Get([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster,
                                                [Pipeline][Required]ApiParameter<Api.WorkItems.Batch> batch,
                                                ApiParameter<Guid?> documentId = null,
                                                ApiParameter<bool> includeRemoved = null)
        {
            var ret = new ApiReturn<Api.WorkItems.Document[]>();
            try
            {
                var cfg = cluster.GetApiParameterValue();
                var btch = batch.GetApiParameterValue();
                var documentIdPtr = documentId.GetApiParameterValue();
                var includeRemovedPtr = includeRemoved.GetApiParameterValue();

                if (cfg == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (btch == null)
                {
                    ret.AddError(new ArgumentNullException("batch"));
                }

                if (ret.HasErrors())
                {
                    return ret;
                }

                // The Id filter is applied first. Then includeRemoved true accepts every remaining
                // document, and otherwise only documents with Index 0 or above pass.
                var documents = btch.Documents.Where(d =>
                {
                    if( documentIdPtr != null && d.Id != (Guid)documentIdPtr )
                        return false;
                    if( includeRemovedPtr == true )
                        return true;
                    return ( d.Index >= 0 );
                }).ToArray();

                ret.Payload = documents;
            }
            catch (Exception e)
            {
                ret.AddError(e);
            }
            return ret;
        }
        
        /// <summary>
        /// Changes only a document's status. If status resolves to null, the document is returned
        /// unchanged.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "Document")]
        public static ApiReturn<Api.WorkItems.Document> Set([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster, 
                                              [Pipeline][Required]ApiParameter<Api.WorkItems.Document> document, 
                                              [Required]ApiParameter<ItemStatus?> status)
        {
            var ret = new ApiReturn<Api.WorkItems.Document>();
            try
            {
                var cfg = cluster.GetApiParameterValue();
                var doc = document.GetApiParameterValue();
                var docStatus = status.GetApiParameterValue();
                if (cfg == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (doc == null)
                {
                    ret.AddError(new ArgumentNullException("document"));
                }
                if (ret.HasErrors())
                {
                    return ret;
                }

                // A read-only document throws here, and the catch reports it before the status is
                // touched.
                Logic.ThrowIfReadonly(doc._ReadOnly);
                if (docStatus.HasValue)
                {
                    doc.Status = docStatus.Value;
                }
                ret.Payload = doc;
            }
            catch (Exception e)
            {
                ret.AddError(e);
            }
            return ret;
        }

        /// <summary>
        /// Merges one semicolon-separated change list from the document's System metadata into the
        /// batch's System metadata under the same key. For example, a batch value "a;b" and a
        /// document value "c;;" produce "a;b;c" because blank entries are dropped. Duplicates are
        /// kept, so "a" and "a" produce "a;a".
        /// </summary>
        private static void MergeRemovedMetadataDocument(Capture.Core.Data.Contracts.Configuration.ICluster cluster, Api.WorkItems.Batch batch, Api.WorkItems.Document doc, string innerKey)
        {
            var addedToThisVersion = BatchMetadataLogic.Read((Cluster)cluster, batch, "System", innerKey).Payload;
            // A missing batch value becomes an empty string, whose Split gives a single empty
            // entry that the blank filter later discards.
            if (addedToThisVersion == null)
            {
                addedToThisVersion = "";
            }
            var partsBatch = addedToThisVersion.Split(';');
            
            // session level    

            var removedThisVersion = DocumentMetadataLogic.Read((Cluster)cluster, doc, "System", innerKey).Payload;
            // The document-side value is handled the same way, so a document with no entry adds
            // nothing to the batch.
            if (removedThisVersion == null)
            {
                removedThisVersion = "";
            }
            var partsSession = removedThisVersion.Split(';');


            // merge back into batch

            var combined = partsBatch.Concat(partsSession);
            // Entries keep their order, with the batch entries first and the document entries
            // after them.
            var str = string.Join(";", combined.Where(v => !string.IsNullOrWhiteSpace(v)));
            BatchMetadataLogic.Set((Cluster)cluster, batch, null, "System", innerKey, str);

            // flush the session metadata version every time to prevent loss
            BatchMetadataLogic.Set((Cluster)cluster, batch, null, "System", "Flush_Version_If_Increment", "true");
        }

        /// <summary>
        /// Removes a document from a batch: its pages are removed first, then its change-tracking
        /// lists are merged into the batch, then it is detached and the remaining documents are
        /// renumbered.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "Document")]
        public static ApiReturn Remove([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster,
                                       [Pipeline][Required]ApiParameter<Api.WorkItems.Batch> batch, 
                                       [Required]ApiParameter<Api.WorkItems.Document> document)
        {
            var ret = new ApiReturn();
            try
            {
                var cfg = cluster.GetApiParameterValue();
                var btch = batch.GetApiParameterValue();
                var documentPtr = document.GetApiParameterValue();
                if (cfg == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (btch == null)
                {
                    ret.AddError(new ArgumentNullException("batch"));
                }
                if (ret.HasErrors())
                {
                    return ret;
                }
                // The read-only check is made on the document, not on the batch.
                Logic.ThrowIfReadonly(documentPtr._ReadOnly);

                // Pages are removed from last to first, so removing one does not shift the
                // positions of pages still to be visited.
                for (int i = documentPtr.Pages.Count - 1; i >= 0; i--)
                {
                    // The original document ApiParameter is passed through to PageLogic rather
                    // than the unwrapped value.
                    PageLogic.Remove(cluster, document, documentPtr.Pages[i]);
                }

                // The four merges run before the document leaves the batch, so its added and
                // removed file and page lists are kept at batch level.
                MergeRemovedMetadataDocument(cfg, btch, documentPtr, "DocumentFilesAddedThisVersion");
                MergeRemovedMetadataDocument(cfg, btch, documentPtr, "DocumentFilesRemovedThisVersion");
                MergeRemovedMetadataDocument(cfg, btch, documentPtr, "PageFilesAddedThisVersion");
                MergeRemovedMetadataDocument(cfg, btch, documentPtr, "PageFilesRemovedThisVersion");

                // The batch entry is matched by Id, so a different instance of the same document
                // still removes the stored one.
                var batchDoc = btch._documents.FirstOrDefault(d => d.Id == documentPtr.Id);
                btch._documents.Remove(batchDoc);
                ResetIndex(btch._documents);
            }
            catch (Exception e)
            {
                ret.AddError(e);
            }
            return ret;
        }

        /// <summary>
        /// Copies a document into the target batch, or into the source batch when no target is
        /// given. The copy gets a new or caller-given Id and keeps the original's status and
        /// version. Metadata, files and pages are copied in that order, and the first failure
        /// returns before the copy is inserted into any batch.
        /// </summary>
        [ApiMethod(Verb = "Copy", Noun = "Document")]
        public static ApiReturn<Api.WorkItems.Document> Copy([SessionInject]ApiParameter<Contracts.Configuration.ICluster> cluster,
                                                [Pipeline][Required]ApiParameter<Api.WorkItems.Batch> fromBatch, 
                                                [Required]ApiParameter<Api.WorkItems.Document> document,
                                                ApiParameter<Guid?> specificiedNewDocumentId,
                                                ApiParameter<int> index,
                                                ApiParameter<List<Guid>> specifiedNewPageIds,
                                                ApiParameter<Api.WorkItems.Batch> toBatch)
        {
            var ret = new ApiReturn<Api.WorkItems.Document>();
            try
            {
                var cfg = (Cluster)cluster.GetApiParameterValue();
                var fromBtch = fromBatch.GetApiParameterValue();
                var doc = document.GetApiParameterValue();
                // When no new id is supplied, a freshly generated Guid is the default.
                var spcfiedDocId = specificiedNewDocumentId.GetApiParameterValue(Guid.NewGuid());

                // The position is read from the parameter's Payload, and -1 means append.
                var spcfiedPgIndex = ((ApiParameter<int>)index.Payload).GetApiParameterValue(-1);
                var spcfiedPgIds = specifiedNewPageIds.GetApiParameterValue();
                var toBtch = toBatch.GetApiParameterValue();

                if (cfg == null)
                {
                    ret.AddError(new ArgumentNullException("cluster"));
                }
                if (fromBtch == null)
                {
                    ret.AddError(new ArgumentNullException("fromBatch"));
                }
                if (doc == null)
                {
                    ret.AddError(new ArgumentNullException("document"));
                }
                if (ret.HasErrors())
                {
                    return ret;
                }

                Logic.ThrowIfReadonly(doc._ReadOnly);

                // With no target batch, the copy is placed next to the original in the source
                // batch.
                if (toBtch == null)
                {
                    toBtch = fromBtch;
                }
                // Cache database and path come from the source batch, while the parent id is the
                // target batch.
                var newDoc = new Api.WorkItems.Document
                {
                    Id = spcfiedDocId == null ? Guid.NewGuid() : (Guid)spcfiedDocId,
                    CacheDatabase = fromBtch.CacheDatabase,
                    CachePath = fromBtch.CachePath,
                    _files = new List<Api.WorkItems.DocumentFile>(),
                    _ReadOnly = false,
                    Status = doc.Status,
                    Version = doc.Version,
                    _parentBatchId = toBtch.Id,
                };
                var copyDoc = newDoc;

                // Metadata is copied onto the new document before any files or pages are copied.
                var newDocPtr = DocumentMetadataLogic.Copy(cluster, copyDoc, doc);
                ret.AppendOutputRecords(newDocPtr.OutputRecords);
                if (newDocPtr.HasErrors())
                {
                    return ret;
                }


                if (doc.Files != null && doc.Files.Count > 0)
                {
                    foreach (var fl in doc.Files)
                    {
                        // Each file is wrapped in a new DocumentFile before being handed to
                        // DocumentFileLogic.Copy.
                        var copyFile = DocumentFileLogic.Copy(cluster, copyDoc, new Api.WorkItems.DocumentFile(fl), null, null);
                        ret.AppendOutputRecords(copyFile.OutputRecords);
                        if (copyFile.HasErrors())
                        {
                            return ret;
                        }
                    }
                }



                if (doc.Pages != null && doc.Pages.Count() > 0)
                {
                    for (var i = 0; i < doc.Pages.Count(); i++)
                    {
                        // When page ids are supplied, page i gets the id at position i, so the
                        // list needs at least as many entries as the document has pages. Without a
                        // list, each page id is left null for PageLogic. The null index is passed
                        // through to PageLogic.Copy.
                        var copyPage = PageLogic.Copy(cluster, copyDoc, doc.Pages[i], spcfiedPgIds == null ? new Guid?() : (Guid)spcfiedPgIds[i], new ApiParameter<int?>((int?)null));
                        ret.AppendOutputRecords(copyPage.OutputRecords);
                        if (copyPage.HasErrors())
                        {
                            return ret;
                        }
                    }
                }

                // A position such as 1 places the copy second in the target list, and -1 appends
                // it.
                if (spcfiedPgIndex > -1)
                {
                    toBtch._documents.Insert(spcfiedPgIndex, copyDoc);
                }
                else
                {
                    toBtch._documents.Add(copyDoc);
                }
                // Both lists are renumbered; when the source and target are the same batch, this
                // renumbers the same list twice.
                ResetIndex(toBtch._documents);
                ResetIndex(fromBtch._documents);
                ret.Payload = copyDoc;
            }
            catch (Exception e)
            {
                ret.AddError(e);
            }
            return ret;
        }


        /// <summary>
        /// Sets each document's Index to its list position, 0 to Count-1. After removing B from
        /// [A,B,C], A gets 0 and C gets 1.
        /// </summary>
        private static void ResetIndex(List<Api.WorkItems.Document> docs)
        {
            for (int i = 0; i < docs.Count; i++)
            {
                docs[i].Index = i;
            }
        }

        /// <summary>
        /// Moves new documents and pages to Active with version 1 and clears DocumentChanged flags.
        /// It raises the document version by one when the document, any page or any page file was
        /// flagged as changed. For example, an Active document at version 3 with one flagged page
        /// and two flagged files ends at version 4, with all three flags set to "false". A new
        /// document is reset to version 1, and flags on its pages and files do not bump it.
        /// </summary>
        public static void IncrementVersion(Api.WorkItems.Document doc)
        {
            // When document or pages are changed
            // 1. the version of the document should be incremented by 1
            var docChanged = false;
            // Set for a new document so that page and file flags clear without counting as a
            // change.
            var versionReset = false;
            const string key = "DocumentChanged";
            // The document's System metadata must already exist here, because it is indexed
            // directly.
            if( doc.Status == ItemStatus.New )
            {
                doc.Version = 1;
                doc.Status = ItemStatus.Active;

                versionReset = true;
                var sysDoc = doc._Metadata["System"];

                // set session level DocumentChanged flag on new doc
                if( sysDoc.ContainsKey(key) )
                    sysDoc[key] = "false";
                else sysDoc.Add(key, "false");
            }
            else
            {
                // Only a flag that parses as true counts as a change, and it is cleared so the
                // same change is not counted on the next call.
                var sysDoc = doc._Metadata["System"];
                if( sysDoc.ContainsKey(key) )
                {
                    var value = Convert.ToBoolean(sysDoc[key]);
                    if( value )
                    {
                        docChanged = true;
                        doc._Metadata[ "System" ][ key ] = "false";
                    }
                }
            }


            // if any page file has been changed
            // 2. the version of the page should be incremented by 1
            foreach (var page in doc.Pages)
            {
                // New pages are moved to version 1 and Active, like new documents.
                if (page.Status == ItemStatus.New)
                {
                    page.Version = 1;
                    page.Status = ItemStatus.Active;
                }

                // set session level DocumentChanged flag
                var sysPage = page._Metadata["System"];
                // A flagged page marks the document changed unless the document was just reset,
                // and the flag is cleared either way.
                if( sysPage.ContainsKey(key) )
                {
                    var value = Convert.ToBoolean(sysPage[key]);
                    if (value)
                    {
                        if( !versionReset )
                            docChanged = true;
                        page._Metadata["System"][key] = "false";
                    }
                }

                // Each page file's flag is handled like the page flag: it counts toward the
                // document only when there was no reset, and it is always cleared.
                foreach( var file in page.PageFiles )
                {
                    // set session level DocumentChanged flag
                    var sysFile = file._Metadata["System"];
                    if( sysFile.ContainsKey(key) )
                    {
                        var value = Convert.ToBoolean(sysFile[key]);
                        if(value)
                        {
                            if( !versionReset )
                                docChanged = true;
                            file._Metadata["System"][key] = "false";
                        }
                    }
                }
            }
            // The version rises by exactly one per call, however many flags were set.
            if (docChanged)
            {
                doc.Version++;
            }
        }
    }
}

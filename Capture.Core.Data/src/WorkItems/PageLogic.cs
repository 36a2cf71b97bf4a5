/*
 * Manages the pages of a work-item document: adding blank pages, moving pages within or between
 * documents, listing them, removing them and deep-copying them with their page files. Each change
 * edits the document's `_Pages` list in place and then calls `ResetIndex`, so every page's `Index`
 * equals its list position. It then writes `System`/`DocumentChanged` = "True" into the metadata
 * of each document it changed. Removal also carries the page's per-version file lists into the
 * document's metadata through `MergeRemovedMetadata`. Each public method is exposed as a generated
 * web-client API verb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;
using Capture.Core.Data.Api.WorkItems;

namespace Capture.Core.Data.WorkItems
{
    [GenerateApi(ApiTarget.WebClient)]
    public class PageLogic
    {
        [ApiMethod(Verb = "Add", Noun = "Page")]
        [DefaultParamSet( ParamSet = "None")]
        public static ApiReturn<Api.WorkItems.Page> Add(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Required]
            [Pipeline]ApiParameter<Api.WorkItems.Document> document,
            ApiParameter<Nullable<Guid>> specifiedGuid = null,
            ApiParameter<Nullable<int>> index = null)
        {
            // The payload is the new page; callers receive it wrapped in the API return object.
            var output = new ApiReturn<Api.WorkItems.Page>();

            // get value from api parameters
            var documentPtr = document.GetApiParameterValue(null);
            var SpecifiedGuidPtr = specifiedGuid.GetApiParameterValue(new Guid?());
            var IndexPtr = index.GetApiParameterValue(new Nullable<int>());

            // The read-only check runs before any field or list is touched, so a rejected call
            // leaves the document unchanged.
            Logic.ThrowIfReadonly(documentPtr._ReadOnly);

            Api.WorkItems.Page newItem = null; // must use variable because of documentPtr.Pages.Add assignement, rule 4 triggering for unchanging variable in a foreach

            // The page inherits its parent, batch and cache settings from the document and starts
            // with no files, version 1, status New. A supplied Guid becomes its Id; otherwise a
            // fresh one is generated.
            newItem = new Api.WorkItems.Page
            {
                ParentDocumentId = documentPtr.Id,
                CacheDatabase = documentPtr.CacheDatabase,
                CachePath = documentPtr.CachePath,
                Id = SpecifiedGuidPtr ?? Guid.NewGuid(),
                PageFiles = new List<Api.WorkItems.PageFile>(),
                ParentBatchId = documentPtr.ParentBatchId,
                Status = ItemStatus.New,
                Version = 1,
                _readOnly = false,
            };

            // A null or negative index appends. Index 0 puts the page first, and an index equal to
            // the page count also appends. A larger index makes `List.Insert` throw
            // `ArgumentOutOfRangeException`.
            if (IndexPtr != null && IndexPtr > -1)
            {
                documentPtr._Pages.Insert(IndexPtr.Value, newItem);
            }
            else
            {
                documentPtr._Pages.Add(newItem);
            }

            // Renumbering is needed because an insert shifts later pages: inserting at 1 into
            // [A,B] gives [A,new,B] with indexes 0,1,2.
            ResetIndex(documentPtr._Pages);

            output.Payload = newItem;

            // `true.ToString()` yields "True", which is the value stored under the
            // `DocumentChanged` key.
            DocumentMetadataLogic.Set(
                cluster: cluster,
                document: new ApiParameter<Api.WorkItems.Document>(documentPtr),
                classKey: new ApiParameter<string>("System"),
                key: new ApiParameter<string>("DocumentChanged"),
                value: new ApiParameter<string>(true.ToString()));

            return output;
        }

        [ApiMethod(Verb = "Move", Noun = "Page")]
        public static ApiReturn<Api.WorkItems.Page> Move(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Required]ApiParameter<Api.WorkItems.Document> documentFrom,
            [Required]ApiParameter<Api.WorkItems.Page> page,
            ApiParameter<int> newLocation,
            ApiParameter<Api.WorkItems.Document> documentTo = null)
        {
            var output = new ApiReturn<Api.WorkItems.Page>();

            // get value from api parameters
            var DocumentFrom = documentFrom.GetApiParameterValue(null);
            var PagePtr = page.GetApiParameterValue(null);
            // An omitted location becomes -1, which the branches below treat as "append at the
            // end".
            var NewLocation = newLocation.GetApiParameterValue(-1);
            var DocumentTo = documentTo.GetApiParameterValue(null);

            Logic.ThrowIfReadonly(DocumentFrom._ReadOnly);

            // Both the wrapper and its `HasValue` are tested, because `documentTo` defaults to
            // null when not passed.
            if (documentTo != null && documentTo.HasValue) // Move to another document
            {
                // The page is inserted into the target before it is removed from the source, so
                // the target position counts only the target's existing pages.
                PagePtr.ParentDocumentId = DocumentTo.Id;
                if (NewLocation > -1)
                    DocumentTo._Pages.Insert(NewLocation, PagePtr);
                else
                    DocumentTo._Pages.Add(PagePtr);
                DocumentFrom._Pages.Remove(PagePtr);

                ResetIndex(DocumentTo._Pages);
            }
            else // Same document move the page
            {
                // In a same-document move the page is removed first, so the location is measured
                // in the shortened list. Moving A to 2 in [A,B,C] gives [B,C] and then [B,C,A].
                DocumentFrom._Pages.Remove(PagePtr);
                if (NewLocation > -1)
                    DocumentFrom._Pages.Insert(NewLocation, PagePtr);
                else
                    DocumentFrom._Pages.Add(PagePtr);
            }

            // The source list is renumbered on both paths, because on both paths it has lost or
            // reordered a page.
            ResetIndex(DocumentFrom._Pages);

            output.Payload = PagePtr;

            DocumentMetadataLogic.Set(
               cluster:cluster,
               document: new ApiParameter<Api.WorkItems.Document>(DocumentFrom),
               classKey: new ApiParameter<string>("System"),
               key: new ApiParameter<string>("DocumentChanged"),
               value: new ApiParameter<string>(true.ToString()));

            // Only a cross-document move marks the target document as changed as well.
            if (documentTo != null && documentTo.HasValue)
            {
                DocumentMetadataLogic.Set(
               cluster:cluster,
               document: new ApiParameter<Api.WorkItems.Document>(DocumentTo),
               classKey: new ApiParameter<string>("System"),
               key: new ApiParameter<string>("DocumentChanged"),
               value: new ApiParameter<string>(true.ToString()));
            }

            return output;
        }

        [ApiMethod(Verb = "Get", Noun = "Page")]
        public static ApiReturn<Api.WorkItems.Page[]> Get(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline]ApiParameter<Api.WorkItems.Document> document,
            ApiParameter<Guid> pageId)
        {
            var output = new ApiReturn<Api.WorkItems.Page[]>();

            // get value from api parameters
            var DocumentPtr = document.GetApiParameterValue(null);
            // `Guid.Empty` acts as "no filter", so omitting `pageId` returns every page. Otherwise
            // the result holds at most the pages whose Id matches.
            var PageIdPtr = pageId.GetApiParameterValue(Guid.Empty);

            var pages = DocumentPtr.Pages.Where(p => (PageIdPtr == Guid.Empty || p.Id == PageIdPtr)).ToArray();

            output.Payload = pages;

            return output;
        }

        /// <summary>
        /// Appends the page's semicolon-separated `System` value for `innerKey` to the document's
        /// value for the same key. This keeps the page's file history on the document after the
        /// page is gone.
        /// </summary>
        private static void MergeRemovedMetadata(ICluster cluster, Api.WorkItems.Document doc, Api.WorkItems.Page page, string innerKey)
        {
            // A document without that key contributes an empty string, whose single empty element
            // is dropped by the filter below.
            var docAdd = DocumentMetadataLogic
                .Get((Cluster)cluster, doc, "System", innerKey).Payload.Count > 0
                ? doc.Metadata["System"][innerKey]
                : "";
            var pageMetadata = PageMetadataLogic.Get((Cluster)cluster, page, "System", innerKey).Payload;
            var pageAdd =
                pageMetadata.Count > 0
                    ? pageMetadata["System"][innerKey].Split(';')
                    : new string[0];

            // Blank entries from either side are filtered out before joining. For example,
            // document "a;b" and page "c;;d" give "a;b;c;d".
            var mergedString = string.Join(";", (docAdd.Split(';').ToList().Concat(pageAdd)).Where(v => !string.IsNullOrWhiteSpace(v)));

            DocumentMetadataLogic.Set((Cluster)cluster,
                document: doc,
                classKey: "System",
                key: innerKey,
                value: mergedString);

            // The merge also sets `Flush_Version_If_Increment` to "true" on the document.
            DocumentMetadataLogic.Set((Cluster)cluster, document: doc, classKey: "System",
                key: "Flush_Version_If_Increment",
                value: "true");
        }

        [ApiMethod(Verb = "Remove", Noun = "Page")]
        public static ApiReturn Remove(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Required]ApiParameter<Api.WorkItems.Document> document,
            [Required]ApiParameter<Api.WorkItems.Page> page)
        {
            var output = new ApiReturn();

            // get value from api parameters
            var clusterPtr = cluster.GetApiParameterValue(null);
            var documentPtr = document.GetApiParameterValue(null);
            var pagePtr = page.GetApiParameterValue(null);

            // The read-only check happens before the page is taken out of the list.
            Logic.ThrowIfReadonly(documentPtr._ReadOnly);

            // The page is matched by Id rather than by reference, so an equal-Id instance from
            // elsewhere still removes the stored page. If no Id matches, `FirstOrDefault` returns
            // null and the list is left unchanged.
            documentPtr._Pages.Remove(documentPtr._Pages.FirstOrDefault(p => p.Id == pagePtr.Id));

            ResetIndex(documentPtr._Pages);

            DocumentMetadataLogic.Set(cluster:cluster, document: new ApiParameter<Api.WorkItems.Document>(documentPtr), classKey: new ApiParameter<string>("System"), key: new ApiParameter<string>("DocumentChanged"), value: new ApiParameter<string>(true.ToString()));

            // The page object is still held after its removal, so its metadata can still be read
            // and merged. Both the added-files and removed-files lists are merged the same way.
            MergeRemovedMetadata(clusterPtr, documentPtr, pagePtr, "PageFilesAddedThisVersion");
            MergeRemovedMetadata(clusterPtr, documentPtr, pagePtr, "PageFilesRemovedThisVersion");

            return output;
        }

        [ApiMethod(Verb = "Copy", Noun = "Page")]
        public static ApiReturn<Api.WorkItems.Page> Copy(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline]ApiParameter<Api.WorkItems.Document> documentTo,
            [Pipeline]ApiParameter<Api.WorkItems.Page> page,
            ApiParameter<Nullable<Guid>> specifiedId = null,
            ApiParameter<Nullable<int>> index = null)
        {
            var output = new ApiReturn<Api.WorkItems.Page>();

            // get value from api parameters
            var Cluster = cluster.GetApiParameterValue(null);
            var DocumentTo = documentTo.GetApiParameterValue(null);
            var PagePtr = page.GetApiParameterValue(null);
            var SpecifiedId = specifiedId.GetApiParameterValue(new Guid?());
            var Index = index.GetApiParameterValue(new int?());

            Logic.ThrowIfReadonly(DocumentTo._ReadOnly);

            // Unlike `Add`, the copy keeps the source page's read-only flag and gets its own
            // metadata container.
            Api.WorkItems.Page newItem = null; // must use variable because of documentPtr.Pages.Add assignement, rule 4 triggering for unchanging variable in a foreach

            newItem = new Api.WorkItems.Page
            {
                ParentDocumentId = DocumentTo.Id,
                CacheDatabase = DocumentTo.CacheDatabase,
                CachePath = DocumentTo.CachePath,
                Id = SpecifiedId ?? Guid.NewGuid(),
                PageFiles = new List<Api.WorkItems.PageFile>(),
                ParentBatchId = DocumentTo.ParentBatchId,
                Status = ItemStatus.New,
                Version = 1,
                _readOnly = PagePtr._readOnly,
                _Metadata = new Api.WorkItems.Metadata(),
            };
            // Each inner dictionary is copied into a new case-insensitive dictionary, so later
            // edits to the copy's metadata do not reach the source page.
            foreach (var metadataItem in PagePtr._Metadata.Items)
            {
                newItem._Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>(metadataItem.Value, StringComparer.OrdinalIgnoreCase));
            }

            if (PagePtr.PageFiles != null && PagePtr.PageFiles.Count > 0)
            {
                foreach (var pageFile in PagePtr.PageFiles)
                {
                    // Each file is copied onto the new page with a generated Id and appended in
                    // the source order.
                    var pageFileCopyResult = PageFileLogic.Copy(
                        cluster: cluster,
                        pageTo: new ApiParameter<Api.WorkItems.Page>(newItem),
                        pageFile: new ApiParameter<Api.WorkItems.PageFile>(pageFile),
                        specifiedId: new ApiParameter<Guid?>(),
                        index: new ApiParameter<int?>());

                    output.AppendOutputRecords(pageFileCopyResult.OutputRecords);

                    // On the first failed file copy the method returns before inserting the new
                    // page. The target document is then left unchanged, and the output has no
                    // payload but carries the accumulated records.
                    if (pageFileCopyResult.HasErrors())
                        return output;
                }
            }

            // Positioning follows the same rules as in `Add`: a null or negative index appends.
            if (Index != null && Index > -1)
            {
                DocumentTo._Pages.Insert(Index.Value, newItem);
            }
            else
            {
                DocumentTo._Pages.Add(newItem);
            }

            ResetIndex(DocumentTo._Pages);

            output.Payload = newItem;

            DocumentMetadataLogic.Set(
                cluster: cluster,
                document: new ApiParameter<Api.WorkItems.Document>(DocumentTo),
                classKey: new ApiParameter<string>("System"),
                key: new ApiParameter<string>("DocumentChanged"),
                value: new ApiParameter<string>(true.ToString()));

            return output;
        }

        /// <summary>
        /// Rewrites `Index` from 0 to Count-1 in list order. An empty list is a no-op.
        /// </summary>
        private static void ResetIndex(List<Api.WorkItems.Page> pages)
        {
            for (var i = 0; i < pages.Count; i++)
            {
                pages[i].Index = i;
            }
        }
    }
}

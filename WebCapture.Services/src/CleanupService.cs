/*
 * Removes a batch and all that is cached for it. The batch processor purges the batch by name.
 * Each document's file ids are purged from the document file cache, and each page's image id goes
 * to CleanupImage. A null batch does nothing; null or empty document, file-id and page lists are
 * skipped.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Contracts = WebCapture.Contracts;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services
{
    public static class CleanupService
    {
        public static void CleanupBatch(Contracts.Structure.Batch batch, Contracts.Structure.IBatchProcessor batchProcessor, Contracts.Image.IImageStore store, Contracts.Structure.IDocumentFileCache documentFileCache, Contracts.Image.IThumbnailCache thumbnailCache, Contracts.Image.IPreviewCache previewCache)
        {
            if (batch != null)
            {
                // The batch is purged by name before the loops, but its in-memory Documents list
                // is still read afterwards to find the ids to purge.
                batchProcessor.PurgeBatch(batch.BatchName);
                if (batch.Documents != null && batch.Documents.Count > 0)
                {
                    foreach (var document in batch.Documents)
                    {
                        if (document.DocumentFileIds != null && document.DocumentFileIds.Count > 0)
                        {
                            foreach (var documentFileId in document.DocumentFileIds)
                            {
                                documentFileCache.Purge(documentFileId);
                            }
                        }

                        // Runs per document independently of the file-id block, so a document with
                        // pages but no file ids still has its page images removed.
                        if (document.Pages != null && document.Pages.Count > 0)
                        {
                            foreach (var page in document.Pages)
                            {
                                CleanupImage(page.PageImageId, store, thumbnailCache, previewCache);
                            }
                        }
                    }
                }               
            }
        }

        /// <summary>
        /// Purges one image id from the store and both caches, so it can also be called alone for a
        /// single page image.
        /// </summary>
        public static void CleanupImage(Guid imageId, Contracts.Image.IImageStore store, Contracts.Image.IThumbnailCache thumbnailCache, Contracts.Image.IPreviewCache previewCache)
        {
            store.Purge(imageId);
            thumbnailCache.Purge(imageId);
            previewCache.Purge(imageId);
        }
    }
}

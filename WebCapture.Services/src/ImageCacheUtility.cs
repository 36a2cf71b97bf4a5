/*
 * Duplicates a page's image under a new Guid across three stores: the main image store, the
 * thumbnail cache and the preview cache. Each store is handled on its own, so a source missing
 * from one store only skips that store.
 */
using System;
using WebCapture.Contracts.Image;

namespace WebCapture.Services
{
    public static class ImageCacheUtility
    {
        /// <summary>
        /// Copies an image in the image store to a new guid, also creates a thumbnail copy if one exists
        /// </summary>
        /// <param name="store"></param>
        /// <param name="thumbnailCache"></param>
        /// <param name="previewCache"></param>
        /// <param name="copyPageGuid"></param>
        /// <param name="copiedPageGuid"></param>
        public static void CopyImage(IImageStore store, IThumbnailCache thumbnailCache, IPreviewCache previewCache, Guid copyPageGuid, Guid copiedPageGuid)
        {
            // A null result means the source page is absent from the store; the thumbnail and
            // preview copies are still attempted below.
            var copyPage = store.Retrieve(copyPageGuid);

            if (copyPage != null)
            {
                // The wrapper only changes the Guid; disposing it at the end of the using block
                // closes the stream returned by GetStream.
                using (var outStream = new StreamImage(copiedPageGuid, copyPage.GetStream()))
                {    
                    store.Store(outStream, false);
                }
            }

            var copiedPageThumbnail = thumbnailCache.Retrieve(copyPageGuid);

            if (copiedPageThumbnail != null && copiedPageThumbnail.Exists())
            {
                using (var outStream = new StreamImage(copiedPageGuid, copiedPageThumbnail.GetStream()))
                {
                    thumbnailCache.Store(outStream, false);
                }
            }

            var copiedPagePreview = previewCache.Retrieve(copyPageGuid);

            if (copiedPagePreview != null && copiedPagePreview.Exists())
            {
                using (var outStream = new StreamImage(copiedPageGuid, copiedPagePreview.GetStream()))
                {
                    previewCache.Store(outStream, false);
                }
            }
        }
    }
}

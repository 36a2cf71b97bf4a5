/*
 * Cache of type T entries keyed by Guid; closeStream defaults to false for both store calls.
 */
using System;

namespace WebCapture.Contracts.Image
{
    public interface IImageCache<T>
    {
        T Retrieve(Guid cacheId);

        T Store(IImage image, bool closeStream = false);
        void StoreAsync(IImage image, bool closeStream = false);

        bool Purge(Guid cacheId);
    }
}

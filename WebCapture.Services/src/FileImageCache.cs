/*
 * Keeps image bytes as files in the configured scan directory, one file per image id, built from
 * the directory, the id and the configured extension. Store and GetStream take a named
 * reader/writer lock built as "STORE_" plus the id, so a read of an id waits while that id is
 * being written, and a write waits for its readers. StoreAsync runs Store on a background task,
 * and Purge deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;

using EVVIVO.Logging.Contracts;

namespace WebCapture.Services
{
    public class FileImageCache : IImageStore, IImageCache<IFileImage>
    {
        private readonly IWebCaptureConfiguration _webCaptureConfiguration;
        private readonly INamedReaderWriterLocker _namedReaderWriterLocker;
        private readonly EVVIVO.Logging.Contracts.ILogger _logger;

        public FileImageCache(IWebCaptureConfiguration webCaptureConfiguration, INamedReaderWriterLocker namedReaderWriterLocker, EVVIVO.Logging.Contracts.ILogger logger)
        {
            _webCaptureConfiguration = webCaptureConfiguration;
            _namedReaderWriterLocker = namedReaderWriterLocker;
            _logger = logger;
        }

        public virtual void StoreAsync(IImage image, bool closeStream = true)
        {
            // The task is not awaited, so this returns before the file is written and any
            // exception from Store never reaches the caller. Its closeStream default is true,
            // unlike Store's default of false.
            Task task = Task.Factory
                .StartNew<IFileImage>(() => this.Store(image, closeStream));
        }

        private string getPath(Guid id)
        {
            // Yields the scan directory joined with the id's string form plus the extension.
            return Path.Combine(_webCaptureConfiguration.ScanDirectory, id + _webCaptureConfiguration.CaptureFilenameExtension);
        }

        public IFileImage Retrieve(Guid cacheId)
        {
            // Does not check that the file exists; it only wraps the id and its path.
            return new CachedFileImage(cacheId, this, getPath(cacheId));
        }

        public Stream GetStream(Guid cacheId)
        {
            // The lock name must match the one in Store for reads and writes of the same id to
            // exclude each other.
            var readLock = _namedReaderWriterLocker.GetLock("STORE_" + cacheId);
            try
            {
                readLock.EnterReadLock();
                var path = getPath(cacheId);
                if (File.Exists(path))
                {
                    using (var fileStream = File.OpenRead(path))
                    {
                        //prevent the file-lock
                        var memoryStream = new MemoryStream();
                        // Copying to memory lets the file handle close before returning. The
                        // position is rewound so the caller reads from the start.
                        fileStream.CopyTo(memoryStream);
                        memoryStream.Position = 0;
                        return memoryStream;
                    }
                }
                else
                {
                    _logger.Error("File missing for ImageId: " + cacheId);
                    // A missing file is logged and gives an empty stream rather than an exception.
                    return new MemoryStream();
                }
            }
            finally
            {
                readLock.ExitReadLock();
            }
        }
        public bool Exists(Guid cacheId)
        {
            return File.Exists(getPath(cacheId));
        }

        public IFileImage Store(IImage image, bool closeStream = false)
        {
            Stream stream = null;
            var readLock = _namedReaderWriterLocker.GetLock("STORE_" + image.ImageUUID);
            try
            {
                readLock.EnterWriteLock();
                stream = image.GetStream();
                var path = getPath(image.ImageUUID);
                // FileMode.Create overwrites any file already stored for this id.
                using (var fileStream = new FileStream(path, FileMode.Create))
                {
                    stream.CopyTo(fileStream);
                }
                return new CachedFileImage(image.ImageUUID, this, path);
            }
            finally
            {
                if (stream != null)
                {
                    if (closeStream)
                    {
                        stream.Close();
                        stream.Dispose();
                    }
                    else
                    {
                        // When the stream is kept open, it is rewound so the caller can read it
                        // again.
                        stream.Position = 0;
                    }
                }
                readLock.ExitWriteLock();
            }

        }

        public bool Purge(Guid cacheId)
        {
            var path = getPath(cacheId);

            try
            {
                // File.Delete does not throw for a missing file, so a missing file still returns
                // true.
                File.Delete(path);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Error Deleting File ", ex);
                return false;
            }
        }
    }
}

/*
 * Presents one cached image, identified by its Guid, as an image whose stream and existence both
 * come from the shared FileImageCache, while the file path is only stored as given.
 */
using System;
using System.IO;
using WebCapture.Contracts.Image;

namespace WebCapture.Services
{
    public class CachedFileImage : IFileImage
    {
        /// <summary>
        /// Queried by ImageUUID on each call; this class keeps no image data of its own.
        /// </summary>
        FileImageCache _fileImageCache;
        private string _filePath = "";

        public CachedFileImage(Guid imageUUID, FileImageCache fileImageCache, string filePath)
        {
            _fileImageCache = fileImageCache;
            ImageUUID = imageUUID;
            _filePath = filePath;
        }

        public Stream GetStream()
        {
            return _fileImageCache.GetStream(ImageUUID);
        }

        public Guid ImageUUID { get; }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
        }

        public bool Exists()
        {
            return _fileImageCache.Exists(ImageUUID);
        }
    }
}

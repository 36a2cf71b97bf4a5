/*
 * Image handle that holds only an id and its cache; GetStream and Exists query the database on
 * every call, so the row may have been purged since the handle was created.
 */
using System;
using System.IO;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
namespace WebCapture.Persistence.SQLite
{
    public class SQLiteImage : IImage
    {
        private readonly SQLiteImageCache _imageCache;

        public SQLiteImage(Guid imageUUID, SQLiteImageCache imageCache)
        {
            _imageCache = imageCache;
            ImageUUID = imageUUID;
        }

        public Stream GetStream()
        {
            return _imageCache.GetStream(ImageUUID);
            
        }
        public Guid ImageUUID { get; set; }
   
        public bool Exists()
        {
            return _imageCache.Exists(ImageUUID);
        }
    }
}

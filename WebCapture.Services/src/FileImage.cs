/*
 * Wraps an image file on disk, identified by id and path. GetStream loads the whole file into an
 * in-memory copy, so the file is not held open, and it reuses that copy while it stays readable.
 * GetLength reads the size from the file on disk rather than from the copy, and returns -1 when
 * the file is missing. Dispose releases the copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WebCapture.Contracts.Image;

namespace WebCapture.Services
{
    public class FileImage : IFileImage, IProvideLength, IDisposable
    {
        private readonly string _fullFilePath;
        private Stream _stream = null;
        public FileImage(Guid id, string fullFilePath)
        {
            this.ImageUUID = id;
            this._fullFilePath = fullFilePath;
        }

        public Stream GetStream()
        {
            // A stream that was closed, for instance by a caller disposing it, reports CanRead
            // false, which triggers a fresh load from disk.
            if (_stream == null || !_stream.CanRead)
            {
                // File.OpenRead throws if the file is missing or locked; nothing here catches it.
                using (var fileStream = File.OpenRead(this._fullFilePath))
                {
                    //prevent the file-lock
                    _stream = new MemoryStream();
                    fileStream.CopyTo(_stream);
                    // Rewinds after CopyTo so the first reader starts at the beginning of the
                    // data.
                    _stream.Position = 0;
                }
            }
            
            return _stream;
        }

        public Guid ImageUUID { get; private set; }
        
        public string FilePath
        {
            get
            {
                return _fullFilePath;
            }
        }

        public bool Exists()
        {
            return File.Exists(_fullFilePath);
        }

        public long GetLength()
        {
            if (Exists())
            {
                var fileInfo = new FileInfo(_fullFilePath);
                return fileInfo.Length;
            }

            return -1;
        }

        #region Implement Idisposable
        /// <summary>
        /// Set once, so repeated Dispose calls skip the cleanup.
        /// </summary>
        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (_stream != null)
                {
                    _stream.Close();
                    _stream.Dispose();
                    // Clearing the field means a later GetStream call loads a new copy.
                    _stream = null;
                }

                disposed = true;
            }
        }
        #endregion
    }
}

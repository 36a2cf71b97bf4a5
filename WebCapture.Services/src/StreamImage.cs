/*
 * Wraps an existing stream as an image with a Guid and hands out that same stream instead of a
 * copy. It owns the stream, so disposing the wrapper closes it. Callers such as the transformation
 * workers pass a stream in and let this object release it.
 */
using System;
using System.IO;
using WebCapture.Contracts.Image;

namespace WebCapture.Services
{
    public class StreamImage : IImage, IProvideLength, IDisposable
    {
        private Stream _sourceStream;

        private bool disposed = false;

        public StreamImage(Guid imageUUID, Stream sourceStream)
        {
            _sourceStream = sourceStream;
            ImageUUID = imageUUID;
        }

        /// <summary>
        /// Takes over the stream returned by sourceImage.GetStream, so disposing this object closes
        /// that stream.
        /// </summary>
        public StreamImage(IImage sourceImage)
        {
            _sourceStream = sourceImage.GetStream();
            ImageUUID = sourceImage.ImageUUID;
        }

        public Stream GetStream()
        {
            return _sourceStream;
        }

        public Guid ImageUUID { get; }

        public bool Exists()
        {
            // A disposed wrapper has a null stream, so it reports false instead of throwing.
            return _sourceStream != null && _sourceStream.CanRead && _sourceStream.Length > 0;
        }

        public long GetLength()
        {
            if (!Exists())
            {
                // -1 covers a null, unreadable, disposed or zero-length stream.
                return -1;
            }

            return _sourceStream.Length;
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of Dispose pattern.
        /// </summary>
        /// <param name="disposing"></param>
        public void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (_sourceStream != null)
                {
                    _sourceStream.Close();
                    _sourceStream.Dispose();
                    _sourceStream = null;
                }
                disposed = true;
            }
        }
    }
}

/*
 * Adapts an IImage to IFileImage by adding a file path and compression and rescan flags. Id,
 * stream and existence checks pass straight through to the wrapped image.
 */
using System;
using WebCapture.Contracts.Image;
using Contracts = WebCapture.Contracts.Image;

namespace WebCapture.Services
{
    public class ImportImage : IFileImage, IProvideLength
    {
        private IImage _image;

        /// <summary>
        /// The short form defaults to wasCompressed true and wasRescan false.
        /// </summary>
        public ImportImage(IImage image, string filePath) : this(image, filePath, true, false) { }
        public ImportImage(IImage image, string filePath, bool wasCompressed, bool wasRescan)
        {
            _image = image;
            this.FilePath = filePath;
            this.WasCompressed = wasCompressed;
            this.WasRescan = wasRescan;
        }

        public bool WasCompressed { get; private set; }
        public bool WasRescan { get; private set; }
        public string FilePath { get; private set; }
        public Guid ImageUUID
        {
            get { return _image.ImageUUID; }
        }

        public System.IO.Stream GetStream()
        {
            return _image.GetStream();
        }
        public bool Exists()
        {
            return _image.Exists();
        }

        /// <summary>
        /// Returns -1 when the wrapped image cannot report a length, the same value FileImage gives
        /// for a missing file.
        /// </summary>
        public long GetLength()
        {
            long length = -1;
            if (_image is IProvideLength)
            {
                length = ((IProvideLength)_image).GetLength();
            }
            return length;
        }
    }
}

/*
 * Holds TIFF conversion settings: LZW compression by default for both normal and black-and-white
 * output, and a JPEG quality of 95. GetLibtiffValue maps a FileCompression value to the integer
 * code of the matching LibTiff Compression member. If no value is passed, it maps the inherited
 * _compression field instead.
 */
using EVVIVO.FileConvert.Contracts;
using System;
using Contracts.TIFConvert;
using TiffCompression = BitMiracle.LibTiff.Classic.Compression;

namespace LibtiffFileConvert
{
    public class LibtiffTiffConvertOptions : GenericTiffConvertOptions
    {
        #region Protected Fields

        protected FileCompression _compressionBW;
        private Int32 _jpegQuality;
        #endregion Protected Fields

        #region Public Properties

        public FileCompression CompressionBW { get => _compressionBW; set { _compressionBW = value; } }
        public Int32 JpegQuality { get => _jpegQuality; set { _jpegQuality = value; } }
        #endregion Public Properties

        #region Public Constructors

        public LibtiffTiffConvertOptions()
        {
            // Compression is inherited. CompressionBW keeps a separate setting, so black-and-white
            // output can use a different scheme.
            Compression = FileCompression.LZW;
            CompressionBW = FileCompression.LZW;
            JpegQuality = 95;
        }
        #endregion Public Constructors

        #region Internal Methods

        /// <summary>
        /// With the default null, the inherited _compression field is mapped. Passing any value
        /// maps that value instead, so the same method can translate the black-and-white setting.
        /// </summary>
        internal int GetLibtiffValue(FileCompression? compression = null)
        {
            FileCompression compressionSrc = compression ?? _compression;
            switch (compressionSrc)
            {
                case FileCompression.None:
                    return (int)TiffCompression.NONE;

                case FileCompression.Rle:
                    return (int)TiffCompression.CCITTRLE;

                case FileCompression.CCITT3:
                    return (int)TiffCompression.CCITTFAX3;

                case FileCompression.CCITT4:
                    return (int)TiffCompression.CCITTFAX4;

                case FileCompression.LZW:
                    return (int)TiffCompression.LZW;

                case FileCompression.JPEG:
                    return (int)TiffCompression.JPEG;
            }
            // Any value without a case above yields -1 rather than throwing an exception.
            return -1;
        }
        #endregion Internal Methods
    }
}

/*
 * Holds colour depth, compression and DPI for a conversion as plain stored values, with no
 * validation. A new instance has zero depth and zero DPI, and its compression is CCITT4, the
 * enum's zero member.
 */
using Contracts.ImageContracts;
using EVVIVO.FileConvert.Contracts;

namespace Contracts.CommonContracts {
    public class GenericConvertOptions : IGenericConvertOptions {
        private int _colorDepth;
        public int ColorDepth {
            get {
                return _colorDepth;
            }

            set {
                _colorDepth = value;
            }
        }

        /// <summary>
        /// Unlike the other fields, this one is protected, so derived option classes can set it
        /// directly without going through the property.
        /// </summary>
        protected FileCompression _compression;
        public FileCompression Compression {
            get {
                return _compression;
            }

            set {
                _compression = value;
            }
        }

        private int _dpi;
        public int DPI {
            get {
                return _dpi;
            }

            set {
                _dpi = value;
            }
        }
    }
}

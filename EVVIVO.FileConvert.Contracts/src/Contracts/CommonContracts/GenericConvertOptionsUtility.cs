/*
 * Copies the shared settings from an options object into a new instance of a chosen subclass, so
 * general settings can become a format-specific options object. Members the subclass adds are left
 * at their defaults.
 */
using Contracts.ImageContracts;
using Contracts.TIFConvert;

namespace Contracts.CommonContracts {
    public static class GenericConvertOptionsUtility {
        public static T ToDerived<T>(this GenericConvertOptions baseClass)
            where T : GenericConvertOptions, new() {

            var derived = new T();
            derived.ColorDepth = baseClass.ColorDepth;
            derived.Compression = baseClass.Compression;
            derived.DPI = baseClass.DPI;
            return derived;
        }

        /// <summary>
        /// When the argument's static type is GenericTiffConvertOptions, this overload wins and
        /// also copies ConfigureFiles. The first overload copies only depth, compression and DPI.
        /// </summary>
        public static T ToDerived<T>(this GenericTiffConvertOptions baseClass)
           where T : GenericTiffConvertOptions, new() {

            var derived = new T();
            derived.ColorDepth = baseClass.ColorDepth;
            derived.Compression = baseClass.Compression;
            derived.DPI = baseClass.DPI;
            derived.ConfigureFiles = baseClass.ConfigureFiles;
            return derived;
        }
    }
}

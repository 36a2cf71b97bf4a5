/*
 * Adds the ConfigureFiles flag to the shared options, producing the TIFF options type that
 * GenericConvertOptionsUtility's TIFF overload copies.
 */
using Contracts.ImageContracts;

namespace Contracts.TIFConvert {
    public class GenericTiffConvertOptions : CommonContracts.GenericConvertOptions, ITiffConvertOptions {

        private bool _configureFiles;
        public bool ConfigureFiles { get => _configureFiles; set => _configureFiles = value; }
    }
}

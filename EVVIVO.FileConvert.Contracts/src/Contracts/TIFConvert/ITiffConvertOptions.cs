/*
 * Extends the generic options contract with the TIFF-only ConfigureFiles flag.
 */
using Contracts.ImageContracts;

namespace Contracts.TIFConvert {
    public interface ITiffConvertOptions : IGenericConvertOptions {
        bool ConfigureFiles { get; set; }
    }

}

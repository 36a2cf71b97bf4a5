/*
 * Reports a page's pixel size and colour kind, as returned by GetPageMetadata.
 */
using Contracts.CommonContracts;

namespace EVVIVO.FileConvert.Contracts {
    public interface IPageMetadata {
        int PixelWidth { get; set; }
        int PixelHeight { get; set; }
        ColorProperty PageColorType { get; set; }
    }
}

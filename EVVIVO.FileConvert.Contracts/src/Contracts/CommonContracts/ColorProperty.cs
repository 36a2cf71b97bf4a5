/*
 * Lists the colour kinds a page reports through IPageMetadata.PageColorType.
 */
namespace Contracts.CommonContracts {
    public enum ColorProperty {
        BlackAndWhite,
        Grayscale,
        Rgb,
        Undefined
    }
}

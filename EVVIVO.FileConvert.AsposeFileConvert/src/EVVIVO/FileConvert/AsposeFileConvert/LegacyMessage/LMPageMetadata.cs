/*
 * Holds a page's pixel width, pixel height and color type as settable properties, with no logic of
 * its own.
 */
namespace EVVIVO.FileConvert.AsposeFileConvert.LegacyMessage
{
    using EVVIVO.FileConvert.Contracts;
    using CommonContracts = global::Contracts.CommonContracts;

    public class LMPageMetadata : IPageMetadata
    {
        #region Properties
        public int PixelWidth { get; set; }
        public int PixelHeight { get; set; }
        public CommonContracts.ColorProperty PageColorType { get; set; }
        #endregion
    }
}

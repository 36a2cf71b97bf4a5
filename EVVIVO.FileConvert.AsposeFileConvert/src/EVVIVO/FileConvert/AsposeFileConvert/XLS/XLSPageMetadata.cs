/*
 * Pixel size of one rendered worksheet page, filled by XLSConverter.GetPageMetadata.
 */
using Contracts.CommonContracts;
using EVVIVO.FileConvert.Contracts;

namespace EVVIVO.FileConvert.AsposeFileConvert.XLS
{
    public class XLSPageMetadata : IPageMetadata
    {
        public int PixelWidth { get; set; }
        public int PixelHeight { get; set; }
        public ColorProperty PageColorType { get; set; }
    }
}

/*
 * Per-page pixel size and color type for a presentation page.
 */
using Contracts.CommonContracts;
using EVVIVO.FileConvert.Contracts;

namespace EVVIVO.FileConvert.AsposeFileConvert.PPT
{
    public class PPTPageMetadata : IPageMetadata
    {
        public int PixelWidth { get; set; }
        public int PixelHeight { get; set; }
        public ColorProperty PageColorType { get; set; }
    }
}

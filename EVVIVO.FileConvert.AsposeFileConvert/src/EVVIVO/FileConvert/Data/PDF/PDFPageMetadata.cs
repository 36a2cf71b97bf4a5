using Contracts.CommonContracts;
using EVVIVO.FileConvert.Contracts;

namespace EVVIVO.FileConvert.Data.PDF
{
    public class PDFPageMetadata : IPageMetadata
    {
        public int PixelWidth { get; set; }
        public int PixelHeight { get; set; }
        public ColorProperty PageColorType { get; set; }
    }
}

/*
 * Holds pixel size for one page; DOCConverter.GetPageMetadata fills width and height and leaves
 * PageColorType unset.
 */
using Contracts.CommonContracts;
using EVVIVO.FileConvert.Contracts;
using Aspose.Words;

namespace EVVIVO.FileConvert.AsposeFileConvert.DOC
{
    public class DOCPageMetadata : IPageMetadata
    {
        public int PixelWidth { get; set; }
        public int PixelHeight { get; set; }
        public ColorProperty PageColorType { get; set; }

        public DOCPageMetadata()
        {
        }
    }
}

using System;
using System.Drawing;
using System.IO;
using BitMiracle.LibTiff.Classic;
using EVVIVO.FileConvert.Contracts;
using EVVIVO.FileConvert.LibtiffFileConvert;
using Xunit;

namespace EVVIVO.FileConvert.LibtiffFileConvert.Tests
{
    public class LibtiffFileConverterTests
    {
        // Writes a grayscale TIFF whose page i is (10 + i) pixels wide, filled with the gray value 40 * (i + 1).
        internal static MemoryStream MakeTiff(int pages)
        {
            var stream = new MemoryStream();
            using (var tiff = Tiff.ClientOpen("test", "w", stream, new TiffStream()))
            {
                for (int page = 0; page < pages; page++)
                {
                    int width = 10 + page, height = 8;
                    tiff.SetField(TiffTag.IMAGEWIDTH, width);
                    tiff.SetField(TiffTag.IMAGELENGTH, height);
                    tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                    tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                    tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                    tiff.SetField(TiffTag.ROWSPERSTRIP, height);
                    tiff.SetField(TiffTag.SUBFILETYPE, BitMiracle.LibTiff.Classic.FileType.PAGE);
                    tiff.SetField(TiffTag.PAGENUMBER, page, pages);
                    var row = new byte[width];
                    for (int x = 0; x < width; x++) row[x] = (byte)(40 * (page + 1));
                    for (int y = 0; y < height; y++) tiff.WriteScanline(row, y);
                    tiff.WriteDirectory();
                }
            }
            return new MemoryStream(stream.ToArray());
        }

        [Fact]
        public void ReadsThePageCountAndExtractsAPageAsBitmap()
        {
            using (var converter = new LibtiffFileConverter(MakeTiff(3), EVVIVO.FileConvert.Contracts.FileType.Tiff))
            {
                Assert.Equal(3, converter.GetPageCount());

                var output = new MemoryStream();
                converter.ExtractPageAsImage(output, 1, null, null, null, EVVIVO.FileConvert.Contracts.FileType.Bmp);
                output.Position = 0;
                using (var page = new Bitmap(output))
                {
                    Assert.Equal(11, page.Width);
                    Assert.Equal(8, page.Height);
                    Assert.Equal(80, page.GetPixel(5, 4).R);
                }
            }
        }

        [Fact]
        public void APaletteImageKeepsItsColoursInTheExtractedTiff()
        {
            var input = new MemoryStream();
            using (var tiff = Tiff.ClientOpen("palette", "w", input, new TiffStream()))
            {
                tiff.SetField(TiffTag.IMAGEWIDTH, 4);
                tiff.SetField(TiffTag.IMAGELENGTH, 2);
                tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.PALETTE);
                tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tiff.SetField(TiffTag.ROWSPERSTRIP, 2);
                tiff.SetField(TiffTag.XRESOLUTION, 100.0);
                tiff.SetField(TiffTag.YRESOLUTION, 100.0);
                tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                ushort[] red = new ushort[256], green = new ushort[256], blue = new ushort[256];
                red[1] = 200 * 257; green[1] = 100 * 257; blue[1] = 50 * 257;
                tiff.SetField(TiffTag.COLORMAP, red, green, blue);
                var row = new byte[] { 1, 1, 1, 1 };
                for (int y = 0; y < 2; y++) tiff.WriteScanline(row, y);
                tiff.WriteDirectory();
            }

            using (var converter = new LibtiffFileConverter(new MemoryStream(input.ToArray()), EVVIVO.FileConvert.Contracts.FileType.Tiff))
            {
                var output = new MemoryStream();
                converter.ExtractPageAsImage(output, 0, null, null, null, EVVIVO.FileConvert.Contracts.FileType.Tiff);
                output.Position = 0;
                using (var page = Tiff.ClientOpen("page", "r", output, new TiffStream()))
                {
                    var colormap = page.GetField(TiffTag.COLORMAP);
                    Assert.Equal(200 * 257, ((ushort[])colormap[0].Value)[1]);
                }
            }
        }

        [Fact]
        public void ExtractingAPagePastTheEndIsRefused()
        {
            using (var converter = new LibtiffFileConverter(MakeTiff(1), EVVIVO.FileConvert.Contracts.FileType.Tiff))
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => converter.ExtractPageAsImage(new MemoryStream(), 1, null, null));
            }
        }

        [Fact]
        public void AnInputTypeOutsideTheListIsRefused()
        {
            Assert.Throws<NotSupportedException>(() => new LibtiffFileConverter(MakeTiff(1), EVVIVO.FileConvert.Contracts.FileType.Pdf));
        }
    }
}

using System;
using BitMiracle.LibTiff.Classic;

namespace Tests.Shared
{
    public static class TestTiff
    {
        /// <summary>
        /// Writes a grayscale TIFF file of the given pages, each pixel's gray value from (page, x, y).
        /// </summary>
        public static string Write(string path, int pages, int width, int height, Func<int, int, int, byte> gray)
        {
            using (var tiff = Tiff.Open(path, "w"))
            {
                for (var page = 0; page < pages; page++)
                {
                    tiff.SetField(TiffTag.IMAGEWIDTH, width);
                    tiff.SetField(TiffTag.IMAGELENGTH, height);
                    tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                    tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                    tiff.SetField(TiffTag.ROWSPERSTRIP, height);
                    tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                    var row = new byte[width];
                    for (var y = 0; y < height; y++)
                    {
                        for (var x = 0; x < width; x++) row[x] = gray(page, x, y);
                        tiff.WriteScanline(row, y);
                    }
                    tiff.WriteDirectory();
                }
            }
            return path;
        }
    }
}

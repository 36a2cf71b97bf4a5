// Stands in for the paper in the stand-in feeder (see Twain32): a US Letter page with its page number on it,
// written as a one-page TIFF at the source's current resolution, pixel type and compression.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace Saraff.Twain
{
    internal static class FeederPage
    {
        public static void Write(string fileName, int pageNumber, TwPixelType pixelType, TwCompression compression, float xResolution, float yResolution)
        {
            int width = (int)(8.5f * xResolution), height = (int)(11f * yResolution), stride;
            byte[] pixels;
            using (var page = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                page.SetResolution(xResolution, yResolution);
                using (var graphics = Graphics.FromImage(page))
                using (var font = new Font(FontFamily.GenericSansSerif, 72f))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawString("Page " + pageNumber, font, Brushes.Black, xResolution, yResolution);
                }
                var data = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                stride = data.Stride;
                pixels = new byte[stride * height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                page.UnlockBits(data);
            }

            using (var tiff = Tiff.Open(fileName, "w"))
            {
                tiff.SetField(TiffTag.IMAGEWIDTH, width);
                tiff.SetField(TiffTag.IMAGELENGTH, height);
                tiff.SetField(TiffTag.SAMPLESPERPIXEL, pixelType == TwPixelType.RGB ? 3 : 1);
                tiff.SetField(TiffTag.BITSPERSAMPLE, pixelType == TwPixelType.BW ? 1 : 8);
                tiff.SetField(TiffTag.PHOTOMETRIC, pixelType == TwPixelType.RGB ? Photometric.RGB : pixelType == TwPixelType.Gray ? Photometric.MINISBLACK : Photometric.MINISWHITE);
                tiff.SetField(TiffTag.COMPRESSION, compression == TwCompression.Lzw ? Compression.LZW
                    : compression == TwCompression.Group4 && pixelType == TwPixelType.BW ? Compression.CCITTFAX4 : Compression.NONE);
                tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tiff.SetField(TiffTag.ROWSPERSTRIP, height);
                tiff.SetField(TiffTag.XRESOLUTION, xResolution);
                tiff.SetField(TiffTag.YRESOLUTION, yResolution);
                tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);

                var line = new byte[tiff.ScanlineSize()];
                for (var y = 0; y < height; y++)
                {
                    Array.Clear(line, 0, line.Length);
                    for (var x = 0; x < width; x++)
                    {
                        var i = y * stride + x * 3; // blue, green, red
                        if (pixelType == TwPixelType.RGB)
                        {
                            line[3 * x] = pixels[i + 2];
                            line[3 * x + 1] = pixels[i + 1];
                            line[3 * x + 2] = pixels[i];
                        }
                        else if (pixelType == TwPixelType.Gray)
                            line[x] = (byte)((pixels[i] + pixels[i + 1] + pixels[i + 2]) / 3);
                        else if (pixels[i] + pixels[i + 1] + pixels[i + 2] < 384)
                            line[x >> 3] |= (byte)(0x80 >> (x & 7)); // a black pixel is 1 (min-is-white)
                    }
                    tiff.WriteScanline(line, y);
                }
            }
        }
    }
}

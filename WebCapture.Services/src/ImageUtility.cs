/*
 * ValidateDimensions turns a region given as fractions of the image size into a pixel rectangle,
 * returning Rectangle.Empty when the region is too small or runs past the image. Crop draws a
 * pixel rectangle of a source image into a new bitmap of exactly that size.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using WebCapture.Contracts;

namespace WebCapture.Services
{
    public static class ImageUtility
    {
        /// <summary>
        /// Validate a region defines within the given image-dimensions
        /// </summary>
        public static Rectangle ValidateDimensions(Contracts.Rect region, int imageWidth, int imageHeight, int minimumWidth = 0, int minimumHeight = 0)
        {
            // Min and Abs let either corner come first. For example, x1 0.75 and x2 0.25 on an
            // 800-pixel width give locationX 200 and width 400. y1 0.1 and y2 0.6 on a 1000-pixel
            // height give locationY 100 and height 500. The fits check then passes, producing
            // Rectangle(200, 100, 400, 500).
            double startX = Math.Min(region.x1, region.x2), startY = Math.Min(region.y1, region.y2);
            int locationX = (int)(startX * imageWidth),
                locationY = (int)(startY * imageHeight),
                width = (int)(Math.Abs(region.x1 - region.x2) * imageWidth),
                height = (int)(Math.Abs(region.y1 - region.y2) * imageHeight);

            // The casts truncate, and the size test is strict, so with the default minimums a
            // region narrower than one pixel is rejected.
            bool invalidRegion = (width <= minimumWidth || height <= minimumHeight || locationX + width > imageWidth || locationY + height > imageHeight);
            if (invalidRegion) { return Rectangle.Empty; }

            return new Rectangle(locationX, locationY, width, height);
        }

        /// <summary>
        /// Given source bits, will crop form provided boundary rectangle
        /// </summary>
        /// <param name="src">Source area</param>
        /// <param name="cropRect">Boundary rectangle of the crop</param>
        /// <param name="highQuality">Whether to use high quality rendering</param>
        public static Image Crop(Image src, Rectangle cropRect, bool highQuality)
        {
            // The caller owns the returned bitmap and must dispose it. An empty rectangle makes
            // the Bitmap constructor throw ArgumentException.
            var bitmap = new Bitmap(cropRect.Width, cropRect.Height);

            //Microsoft recomends Graphics.FromImage as a disposable, so making it so
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // SourceCopy writes source pixels, alpha included, straight over the new bitmap
                // instead of blending them.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = highQuality ? System.Drawing.Drawing2D.CompositingQuality.HighQuality : System.Drawing.Drawing2D.CompositingQuality.Default;
                graphics.InterpolationMode = highQuality ? System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic : System.Drawing.Drawing2D.InterpolationMode.Default;
                graphics.SmoothingMode = highQuality ? System.Drawing.Drawing2D.SmoothingMode.HighQuality : System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphics.PixelOffsetMode = highQuality ? System.Drawing.Drawing2D.PixelOffsetMode.HighQuality : System.Drawing.Drawing2D.PixelOffsetMode.Default;

                //Draw
                graphics.DrawImage(src, new Rectangle(0, 0, bitmap.Width, bitmap.Height), cropRect, GraphicsUnit.Pixel);
            }

            return bitmap;
        }
    }
}

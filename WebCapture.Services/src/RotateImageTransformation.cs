/*
 * Rotates or flips an image by a fixed RotateFlipType and writes the result in the source image's
 * format. It plugs into the transformation processor, which treats a false result as failure.
 * Every error here is logged and turned into false instead of being thrown.
 */
using System;
using System.Drawing;
using System.IO;
using EVVIVO.Logging.Contracts;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;

namespace WebCapture.Services
{
    public class RotateImageTransformation : IImageTransformation
    {
        private readonly RotateFlipType _rotateType;
        /// <summary>
        /// Settable through ImageType, and read by the processor to tell apart queued
        /// transformations of different quality.
        /// </summary>
        private ImageTransmittedQuality _imageType;

        private readonly ILogger _logger;

        public RotateImageTransformation(RotateFlipType rotateType, ImageTransmittedQuality imageType, ILogger logger)
        {
            _rotateType = rotateType;
            _imageType = imageType;
            _logger = logger;
        }

        public ImageTransmittedQuality ImageType
        {
            get
            {
                return _imageType;
            }

            set
            {
                _imageType = value;
            }
        }

        public bool Transform(IImage image, Stream outStream)
        {
            try
            {
                using (Stream imgStream = image.GetStream())
                {
                    if (imgStream == null || imgStream.Length == 0)
                    {
                        return false;
                    }

                    using (System.Drawing.Image img = System.Drawing.Image.FromStream(imgStream))
                    {
                        using (var rotatedImage = RotateImage(img))
                        {
                            // The encoder is chosen from the original image's RawFormat, so the
                            // output keeps the input's file format; the nesting of the using
                            // blocks ensures img is still alive here.
                            rotatedImage.Save(outStream, img.RawFormat);
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error In Rotate Image Transformation ", e);
                return false;
            }
        }

        public Image RotateImage(Image img)
        {
            var bmp = new Bitmap(img);
            using (Graphics gfx = Graphics.FromImage(bmp))
            {
                // Clearing to white before drawing puts any transparent areas of the copy on a
                // white background.
                gfx.Clear(Color.White);
                gfx.DrawImage(img, 0, 0, img.Width, img.Height);
            }
            bmp.RotateFlip(_rotateType);
            return bmp;
        }
    }
}

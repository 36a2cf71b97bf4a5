/*
 * Resizes an image to fit a fixed size and writes it to a stream in a chosen format. The IImage
 * overload decodes the source stream into a System.Drawing image and passes it to the Image
 * overload, which does the size math and the drawing; the IImage overload also turns any failure
 * into a logged false. Quality is fixed at construction. Either a flag picks the
 * transmitted-quality tag, or the tag picks the flag, with Preview meaning high quality.
 */
using WebCapture.Contracts;
using WebCapture.Contracts.Image;
using System.Diagnostics.CodeAnalysis;
using EVVIVO.Logging.Contracts;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System;

namespace WebCapture.Services
{
    public class ResizeImageTransformation : IImageTransformation
    {
        private readonly int _constraintDimension;

        private readonly ImageFormat _outImageFormat;

        private Contracts.Events.ImageTransmittedQuality _imageType;

        private readonly ILogger _logger;

        private bool _useShortEdge;

        private bool _highQuality;

        public ResizeImageTransformation(int constraintDimension, ImageFormat outImageFormat, ILogger logger, bool highQuality, bool useShortEdge = false)
        {
            _useShortEdge = useShortEdge;
            _constraintDimension = constraintDimension;
            _outImageFormat = outImageFormat;
            // High quality is tagged as Preview, and anything else as Thumbnail.
            _imageType = highQuality ? Contracts.Events.ImageTransmittedQuality.Preview : Contracts.Events.ImageTransmittedQuality.Thumbnail;
            _logger = logger;

            _highQuality = highQuality;
        }

        public ResizeImageTransformation(int constraintDimension, ImageFormat outImageFormat, Contracts.Events.ImageTransmittedQuality imageType, ILogger logger, bool useShortEdge = false)
        {
            _useShortEdge = useShortEdge;
            _constraintDimension = constraintDimension;
            _outImageFormat = outImageFormat;
            _imageType = imageType;
            _logger = logger;
            _highQuality = _imageType == Contracts.Events.ImageTransmittedQuality.Preview;
        }

        /// <summary>
        /// Setting this changes only the reported tag; interpolation stays as the constructor set
        /// it.
        /// </summary>
        public Contracts.Events.ImageTransmittedQuality ImageType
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

        public void Transform(Image srcImage, Stream outStream)
        {
            // Both sides start at the constraint, and one of them is then scaled by the aspect
            // ratio using integer division, so sources smaller than the constraint are enlarged.
            // With a constraint of 200, an 800x600 source gives 200x150 by default, or 266x200
            // when the short edge is constrained.
            int newWidth = _constraintDimension;
            int newHeight = _constraintDimension;

            if (srcImage.Width > srcImage.Height)
            {
                if (_useShortEdge)
                {
                    newWidth = newHeight * srcImage.Width / srcImage.Height;
                }
                else
                {
                    newHeight = srcImage.Height * newHeight / srcImage.Width;
                }
            }
            else
            {
                // Portrait and square sources take this branch; a 500x500 source becomes 200x200.
                if (_useShortEdge)
                {
                    newHeight = srcImage.Height * newHeight / srcImage.Width;
                }
                else
                {
                    newWidth = newHeight * srcImage.Width / srcImage.Height;
                }
            }

            using (Bitmap bitmap = new Bitmap(newWidth, newHeight))
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                graph.SmoothingMode = SmoothingMode.AntiAlias;
                // Low quality swaps bicubic interpolation and the default pixel offset for the
                // fastest modes.
                graph.InterpolationMode = _highQuality ? InterpolationMode.HighQualityBicubic : InterpolationMode.Low;
                graph.PixelOffsetMode = _highQuality ? PixelOffsetMode.Default : PixelOffsetMode.HighSpeed;
                graph.DrawImage(srcImage, new Rectangle(0, 0, newWidth, newHeight));
                bitmap.Save(outStream, _outImageFormat);
            }
        }

        /// <summary>
        /// Any exception from opening, decoding or resizing is logged and reported as false rather
        /// than propagated. The source stream stays open until the decoded bitmap is disposed, as
        /// Image.FromStream requires.
        /// </summary>
        public bool Transform(IImage image, Stream outStream)
        {
            try {
                using (Stream stream = image.GetStream()){
                    using (var originalBitmap = Image.FromStream(stream))
                        Transform(originalBitmap, outStream);
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error In Resize Image Transformation ", ex);
                return false;
            }
        }
    }
}

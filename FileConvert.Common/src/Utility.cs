/*
 * Checks which file types support insert or conversion, computes scaled image sizes, and
 * re-renders and saves GDI+ bitmaps. TransformAndSaveImage is the main path. It compares a bitmap
 * with the desired size and with the options for color depth, DPI and the tiff ConfigureFiles
 * flag. If nothing differs it saves the bitmap as is. Otherwise CloneAndAdjustImage draws it into
 * a new bitmap at the target size and resolution, and that copy is saved. Saving uses a plain
 * ImageFormat when no options are given, or else an encoder chosen by MIME type with encoder
 * parameters for save flag, compression and color depth.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

using EVVIVO.FileConvert.Contracts;
using Contracts.ImageContracts;
using Contracts.TIFConvert;

namespace FileConvert.Common
{
    public static class Utility
    {
        /// <summary>
        /// Returns false for a type that is not a key rather than throwing; true only when the
        /// type's feature list includes Insert.
        /// </summary>
        public static bool IsSupportedInsertFileType(IDictionary<FileType, IEnumerable<SupportedFeatures>> supportedInputFileTypes, FileType fileType)
        {
            return supportedInputFileTypes.ContainsKey(fileType) && supportedInputFileTypes[fileType].Contains(SupportedFeatures.Insert);
        }

        /// <summary>
        /// Same key-then-feature check as the insert test, but looks for Conversion in the output
        /// map.
        /// </summary>
        public static bool IsSupportedExtractFileType(IDictionary<FileType, IEnumerable<SupportedFeatures>> supportedOutputFileTypes, FileType fileType)
        {
            return supportedOutputFileTypes.ContainsKey(fileType) && supportedOutputFileTypes[fileType].Contains(SupportedFeatures.Conversion);
        }

        /// <summary>
        /// An explicit type always wins. Otherwise the first entry, in dictionary enumeration
        /// order, whose features include Conversion is used. Pdf is the fallback when no entry
        /// qualifies or the map is empty.
        /// </summary>
        public static FileType GetExtractFileType(IDictionary<FileType, IEnumerable<SupportedFeatures>> supportedOutputFileTypes, FileType? fileType)
        {
            if (fileType != null)
            {
                return (FileType)fileType;
            }

            // The query is lazy and is enumerated twice, once by Any and once by First.
            var extractSupportedOutputFileTypes = supportedOutputFileTypes
                .Where(soft => soft.Value.Contains(SupportedFeatures.Conversion));

            return !extractSupportedOutputFileTypes.Any() ?
                FileType.Pdf :
                extractSupportedOutputFileTypes.First().Key;
        }

        /// <summary>
        /// Loads with embedded color management on and image data validation off, reads only the
        /// size, then disposes the image; the stream itself is left open for the caller.
        /// </summary>
        public static Size GetImageSizeFromStream(Stream stream)
        {
            using (var image = System.Drawing.Image.FromStream(stream, true, false))
            {
                return image.Size;
            }
        }

        /// <summary>
        /// Any one supplied value means the caller asked for some form of scaling.
        /// </summary>
        private static bool RequiresScaling(double? width = null,
                                            double? height = null,
                                            double? zoomFactor = null,
                                            int? dpi = null)
        {
            return width.HasValue
                || height.HasValue
                || zoomFactor.HasValue
                || dpi.HasValue;
        }

        /// <summary>
        /// Precedence decides the result: width only keeps the aspect ratio, height only keeps it,
        /// both stretch to exactly that size, zoom applies only without width and height, and DPI
        /// applies only when none of those are set and it differs from the image DPI. For example,
        /// a 1000x500 image with width 400 gets factor 0.4 and becomes 400x200.
        /// </summary>
        public static Size GetScaledDimensions(int imageWidth,
                                               int imageHeight,
                                               int imageDPI,
                                               double? width = null,
                                               double? height = null,
                                               double? zoomFactor = null,
                                               int? dpi = null)
        {
            if (!RequiresScaling(width,
                                 height,
                                 zoomFactor,
                                 dpi))
            {
                // Without any scaling input the original dimensions are returned unchanged.
                return new Size(imageWidth,
                                imageHeight);
            }

            var newWidth = imageWidth;
            var newHeight = imageHeight;

            if (width.HasValue && !height.HasValue)
            {
                // The ratio of requested to original width scales the height so the aspect ratio
                // is kept.
                var conversionFactor = (double)width / imageWidth;

                newWidth = (int)width;
                // The int cast truncates, so a height of 333 with factor 0.5 gives 166, not 167.
                newHeight = (int)(imageHeight * conversionFactor);
            }
            else if (!width.HasValue && height.HasValue)
            {
                var conversionFactor = (double)height / imageHeight;

                newWidth = (int)(imageWidth * conversionFactor);
                newHeight = (int)height;
            }
            else if (width.HasValue && height.HasValue)
            {
                // Both sides given means the aspect ratio is ignored and the image may be
                // distorted.
                newWidth = (int)width;
                newHeight = (int)height;
            }
            else if (!width.HasValue &&
                     !height.HasValue &&
                     zoomFactor.HasValue)
            {
                // For example, zoom 1.5 on 1000x500 gives 1500x750, truncated toward zero.
                newWidth = (int)(imageWidth * zoomFactor);
                newHeight = (int)(imageHeight * zoomFactor);
            }
            else if (dpi.HasValue && (imageDPI != dpi.Value))
            {
                // Multiplying before the integer division keeps precision: 1000 pixels at 96 DPI
                // retargeted to 300 DPI gives 1000*300/96 = 3125.
                newWidth = imageWidth * dpi.Value / imageDPI;
                newHeight = imageHeight * dpi.Value / imageDPI;
            }

            return new Size(newWidth,
                            newHeight);
        }

        /// <summary>
        /// Forwards the Size's width and height to the integer overload.
        /// </summary>
        public static Size GetScaledDimensions(Size imageSize,
                                               int imageDPI,
                                               double? width = null,
                                               double? height = null,
                                               double? zoomFactor = null,
                                               int? dpi = null)
        {
            return GetScaledDimensions(imageSize.Width,
                                       imageSize.Height,
                                       imageDPI,
                                       width,
                                       height,
                                       zoomFactor,
                                       dpi);
        }

        /// <summary>
        /// Returns a new bitmap owned by the caller. Its resolution comes from the source first and
        /// from options.DPI second, and then the whole source is drawn stretched into it. Only
        /// generic options can change the DPI; other option types keep the source resolution.
        /// </summary>
        public static Bitmap CloneAndAdjustImage(Bitmap image, int desiredWidth, int desiredHeight, IImageConvertOptions convertOptions)
        {
            Bitmap convertedImage = null;

            var genericConvertOptions = convertOptions as IGenericConvertOptions;

            // GDI+ cannot create a Graphics on an indexed bitmap, so indexed sources get a copy in
            // the default 32-bit ARGB format instead of their own format.
            if (IsIndexedPixelFormat(image))
            {
                convertedImage = new Bitmap(desiredWidth,
                                            desiredHeight);
            }

            else
            {
                convertedImage = new Bitmap(desiredWidth,
                                            desiredHeight,
                                            image.PixelFormat);
            }

            // Always set the resolution that we got, or we will get exceptions
            convertedImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            // Then set the new resolution or the draw below might be too small or too big
            if (genericConvertOptions != null &&
                RequiresResolutionAdjustment(convertedImage, genericConvertOptions))
            {
                // Setting this before drawing makes ResizeImage draw at the requested DPI.
                convertedImage.SetResolution(genericConvertOptions.DPI,
                                             genericConvertOptions.DPI);
            }

            // Drawing happens after both resolution calls, so it uses the final resolution.
            ResizeImage(image,
                        convertedImage);

            return convertedImage;
        }

        /// <summary>
        /// Fills the destination's whole pixel area with the whole source. SourceCopy overwrites
        /// destination pixels instead of alpha-blending onto them. The high-quality settings choose
        /// bicubic resampling.
        /// </summary>
        public static void ResizeImage(Bitmap source, Bitmap destination)
        {
            using (var graphics = Graphics.FromImage(destination))
            {
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    // TileFlipXY mirrors edge pixels during sampling, which stops bicubic
                    // filtering from pulling in a faint border from outside the image.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);

                    graphics.DrawImage(source,
                                       new Rectangle(0, 0, destination.Width, destination.Height),
                                       0,
                                       0,
                                       source.Width,
                                       source.Height,
                                       GraphicsUnit.Pixel,
                                       wrapMode);
                }
            }
        }

        /// <summary>
        /// Options that are not tiff options always count as needing conversion; tiff options count
        /// only when ConfigureFiles is set.
        /// </summary>
        private static bool RequiresConversion(IImageConvertOptions convertOptions)
        {
            return !(convertOptions is ITiffConvertOptions) ||
                    ((ITiffConvertOptions)convertOptions).ConfigureFiles;
        }

        /// <summary>
        /// A DPI of 0 means leave the resolution alone. Otherwise a mismatch on either axis,
        /// compared against the float resolutions, requires adjustment.
        /// </summary>
        private static bool RequiresResolutionAdjustment(Bitmap bitmap, IGenericConvertOptions convertOptions)
        {
            return convertOptions.DPI != 0 &&
                    (convertOptions.DPI != bitmap.HorizontalResolution ||
                    convertOptions.DPI != bitmap.VerticalResolution);
        }

        /// <summary>
        /// True only when options exist, require conversion and are generic, and either ColorDepth
        /// differs from the bitmap's bits per pixel or the resolution needs adjusting. For example,
        /// a 24bpp bitmap with ColorDepth 1 returns true.
        /// </summary>
        private static bool RequiresTransformation(Bitmap bitmap, IImageConvertOptions convertOptions)
        {
            if (convertOptions != null &&
                RequiresConversion(convertOptions))
            {
                var genericConvertOptions = convertOptions as IGenericConvertOptions;

                if (genericConvertOptions != null &&
                        (genericConvertOptions.ColorDepth != Image.GetPixelFormatSize(bitmap.PixelFormat) ||
                        RequiresResolutionAdjustment(bitmap,
                                                     genericConvertOptions)))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool RequiresResize(Bitmap bitmap, Size desiredSize)
        {
            return RequiresResize(bitmap,
                                  desiredSize.Width,
                                  desiredSize.Height);
        }

        /// <summary>
        /// Any difference in either dimension, larger or smaller, counts as a resize.
        /// </summary>
        private static bool RequiresResize(Bitmap bitmap, int desiredWidth, int desiredHeight)
        {
            return bitmap.Width != desiredWidth ||
                    bitmap.Height != desiredHeight;
        }

        /// <summary>
        /// Only the 1, 4 and 8 bpp indexed formats are checked.
        /// </summary>
        private static bool IsIndexedPixelFormat(Bitmap bitmap)
        {
            return bitmap.PixelFormat == PixelFormat.Format1bppIndexed ||
                    bitmap.PixelFormat == PixelFormat.Format4bppIndexed ||
                    bitmap.PixelFormat == PixelFormat.Format8bppIndexed;
        }

        /// <summary>
        /// JPEG2000 gets the ordinary JPEG encoder, and every type not listed, tiff included, gets
        /// the TIFF encoder. SingleOrDefault returns null when no installed encoder has that MIME
        /// type.
        /// </summary>
        public static ImageCodecInfo GetImageCodecInfo(FileType outputFileType)
        {
            switch (outputFileType)
            {
                case FileType.JPEG2000:
                case FileType.Jpeg:
                    return ImageCodecInfo.GetImageEncoders().SingleOrDefault(c => c.MimeType == @"image/jpeg");
                case FileType.Bmp:
                    return ImageCodecInfo.GetImageEncoders().SingleOrDefault(c => c.MimeType == @"image/bmp");
                case FileType.Png:
                    return ImageCodecInfo.GetImageEncoders().SingleOrDefault(c => c.MimeType == @"image/png");
                case FileType.Gif:
                    return ImageCodecInfo.GetImageEncoders().SingleOrDefault(c => c.MimeType == @"image/gif");
                default:
                    return ImageCodecInfo.GetImageEncoders().SingleOrDefault(c => c.MimeType == @"image/tiff");
            }
        }

        /// <summary>
        /// Color and Mono both map to LZW, and any value not listed maps to no compression; the
        /// result is widened to long for EncoderParameter.
        /// </summary>
        private static long GetGDICompressionValue(FileCompression compression)
        {
            int gdiCompression = -1;
            switch (compression)
            {
                case FileCompression.CCITT4:
                    gdiCompression = (int)EncoderValue.CompressionCCITT4;
                    break;
                case FileCompression.CCITT3:
                    gdiCompression = (int)EncoderValue.CompressionCCITT3;
                    break;
                case FileCompression.LZW:
                    gdiCompression = (int)EncoderValue.CompressionLZW;
                    break;
                case FileCompression.Color:
                case FileCompression.Mono:
                    gdiCompression = (int)EncoderValue.CompressionLZW;
                    break;
                default:
                    gdiCompression = (int)EncoderValue.CompressionNone;
                    break;
            }

            return gdiCompression;
        }

        /// <summary>
        /// The parameter array is sized to exactly the slots filled. That is one slot (save flag)
        /// without generic options, two with them (adding compression), and three when ColorDepth
        /// is positive (adding color depth).
        /// </summary>
        public static EncoderParameters GetEncoderParameters(IImageConvertOptions convertOptions, EncoderValue? encoderValue = EncoderValue.MultiFrame)
        {
            var genericConvertOptions = convertOptions as IGenericConvertOptions;
            // For example, generic options with ColorDepth 8 give 3 slots, with ColorDepth 0 give
            // 2, and non-generic options give 1.
            var encoderParameters = new EncoderParameters(genericConvertOptions != null && genericConvertOptions.ColorDepth > 0 ? 3 : genericConvertOptions != null ? 2 : 1);

            // Valid for all formats
            encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)encoderValue);

            if (genericConvertOptions != null)
            {
                // Valid for all formats including tiff
                encoderParameters.Param[1] = new EncoderParameter(Encoder.Compression, GetGDICompressionValue(genericConvertOptions.Compression));

                // Only valid for tiff
                if (genericConvertOptions.ColorDepth > 0)
                {
                    encoderParameters.Param[2] = new EncoderParameter(Encoder.ColorDepth, (long)genericConvertOptions.ColorDepth);
                }
            }

            return encoderParameters;
        }

        /// <summary>
        /// Uses the same type mapping as GetImageCodecInfo, so both save paths pick the same format
        /// for a given type.
        /// </summary>
        private static ImageFormat GetImageFormat(FileType outputFileType)
        {
            switch (outputFileType)
            {
                case FileType.JPEG2000:
                case FileType.Jpeg:
                    return ImageFormat.Jpeg;
                case FileType.Bmp:
                    return ImageFormat.Bmp;
                case FileType.Png:
                    return ImageFormat.Png;
                case FileType.Gif:
                    return ImageFormat.Gif;
                default:
                    return ImageFormat.Tiff;
            }
        }

        /// <summary>
        /// Without options the format's default encoder settings are used; with options an explicit
        /// codec and the parameters built from those options are passed.
        /// </summary>
        private static void SaveImage(Bitmap image, Stream output, FileType outputFileType, IImageConvertOptions convertOptions)
        {
            if (convertOptions == null)
            {
                image.Save(output, GetImageFormat(outputFileType));
            }
            else
            {
                image.Save(output, GetImageCodecInfo(outputFileType), GetEncoderParameters(convertOptions));
            }
        }

        /// <summary>
        /// A copy is made only when the size or the options differ from the bitmap. The adjusted
        /// copy is disposed right after saving, while the input bitmap stays the caller's to
        /// dispose.
        /// </summary>
        public static void TransformAndSaveImage(Bitmap image, Stream output, int desiredWidth, int desiredHeight, FileType outputFileType, IImageConvertOptions convertOptions)
        {
            if (RequiresResize(image,
                               desiredWidth,
                               desiredHeight) ||
                RequiresTransformation(image,
                                       convertOptions))
            {
                using (var adjustedBitmap = CloneAndAdjustImage(image,
                                                                desiredWidth,
                                                                desiredHeight,
                                                                convertOptions))
                {
                    SaveImage(adjustedBitmap, output, outputFileType, convertOptions);
                }
            }
            else
            {
                SaveImage(image, output, outputFileType, convertOptions);
            }
        }
    }
}

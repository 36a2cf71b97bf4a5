/*
 * Reads the pages of an image stream through BitMiracle LibTiff and writes bitmaps into TIFF
 * streams as new pages. When LibTiff cannot read the stream, or a page layout is not handled
 * natively, System.Drawing decodes it instead. The outer converter checks file types against its
 * feature maps and resolves conversion options. It can also recolour, resize or change the DPI of
 * a page with GDI+ before handing it to the nested stream adapter. The adapter owns one LibTiff
 * handle over the wrapped stream and reopens it whenever it switches between reading and
 * appending. Because of that, the page count and the current directory are shared state that any
 * read or write call can change.
 */
namespace EVVIVO.FileConvert.LibtiffFileConvert
{
    using global::Contracts.ImageContracts;
    using global::LibtiffFileConvert;
    using EVVIVO.FIleConvert.Contracts.ImageConvert.TIFConvert;
    using EVVIVO.FileConvert.Contracts;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Text;
    using LibTiff = BitMiracle.LibTiff;

    /// <summary>
    /// LibtiffFileConverter extracts pages of an image file as bitmap or tiff and merges images into a tiff.
    /// </summary>
    public class LibtiffFileConverter : ITIFConverter, IDisposable
    {
        /// <summary>
        /// Fallback options for ExtractPageAsImage and AddPage when a call passes none. Only
        /// LibtiffTiffConvertOptions or GenericTiffConvertOptions instances take effect; any other
        /// type resolves to default options.
        /// </summary>
        public IImageConvertOptions ConvertOptions { get; set; }

        /// <summary>
        /// Checks if the Image is BiTonal or not
        /// </summary>
        /// <returns></returns>
        public bool IsBitonal()
        {
            return false;
        }

        /// <summary>
        /// Input feature map. The constructor accepts any type listed here, and MergeImage also
        /// requires the type's entry to list Insert. In this default map only Tif, Tiff and BigTiff
        /// carry Insert; the other types allow conversion only.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedInputFileTypes = new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
        {
            {
                FileType.Bmp,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            },
            {
                FileType.Gif,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            },
            {
                FileType.Tif,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion,
                    SupportedFeatures.Insert
                }
            },
            {
                FileType.Tiff,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion,
                    SupportedFeatures.Insert
                }
            },
            {
                FileType.BigTiff,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion,
                    SupportedFeatures.Insert
                }
            },
            {
                FileType.Jpg,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            },
            {
                FileType.Jpeg,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            },
            {
                FileType.Png,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            }
        };

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes
        {
            get
            {
                return this._supportedInputFileTypes;
            }
            set
            {
                // Replaces the whole map, which also changes which types the constructor and
                // MergeImage accept.
                this._supportedInputFileTypes = value;
            }
        }

        /// <summary>
        /// Output feature map, exposed only through the property below. ExtractPageAsImage does not
        /// consult it and picks its format from its own outputFileType argument.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedOutputFileTypes = new Dictionary<FileType, IEnumerable<SupportedFeatures>>()
        {
            {
                FileType.Jpeg,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            },
            {
                FileType.Tiff,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            },
            {
                FileType.Tif,
                new List<SupportedFeatures>()
                {
                    SupportedFeatures.Conversion
                }
            }
        };

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes
        {
            get
            {
                return this._supportedOutputFileTypes;
            }
            set
            {
                this._supportedOutputFileTypes = value;
            }
        }

        public bool AutoDisposesStream
        {
            get
            {
                // Fixed at false, so CloseStream and DisposeStream act on the container stream on
                // every call, whatever their override flag.
                return false;
            }
        }

        /// <summary>
        /// Set by the public constructor to a LibtiffFileContainer over the input stream, whose
        /// ContainerStream the adapter wraps. CloseStream and DisposeStream dereference it.
        /// </summary>
        public IFileContainer FileContainer
        {
            get; set;
        }

        public IPageMetadata GetPageMetadata(int index)
        {
            // An index equal to or above the page count throws here, before the adapter is
            // touched.
            if (this.myTiffStream.totalPageCount <= index)
            {
                throw new ArgumentOutOfRangeException("Invalid index");
            }

            double pageWidth = 0;
            double pageHeight = 0;

            // Reopens the adapter in read mode and selects the page's directory as a side effect.
            // The dimensions that are returned come from the decoded page below.
            this.myTiffStream.GetPageMetaData(index,
                                              pageWidth, pageHeight);
            // Decodes the full page only to read its pixel size; the bitmap is disposed before
            // returning, and the sizes are then truncated to int.
            using (var pageBitmap = this.myTiffStream.GetPage(index))
            {
                pageWidth = pageBitmap.Width;
                pageHeight = pageBitmap.Height;
            }

            return
            new LibtiffPageMetadata
            {
                PixelWidth = (int)pageWidth,
                PixelHeight = (int)pageHeight
            };
        }

        public int GetPageCount()
        {
            // Returns the count captured at the adapter's last reopen. Pages appended by AddPage
            // are counted only after the adapter is reopened, for example by the next GetPage.
            return (int)myTiffStream.totalPageCount;
        }

        /// <summary>
        /// Any output type other than Tiff or Tif, including null, takes the bitmap branch: it
        /// writes JPEG for Jpeg or Jpg and BMP otherwise. Tiff or Tif writes the page as a TIFF
        /// directory into output. Both branches rewind output to 0 afterwards, so output must be
        /// seekable.
        /// </summary>
        public void ExtractPageAsImage(Stream output, int index, double? width, double? height, double? zoomFactor = null,
            FileType? outputFileType = null, IImageConvertOptions convertOptions = null)
        {
            if (outputFileType != FileType.Tiff && outputFileType != FileType.Tif)
            {
                using (var bmp = this.myTiffStream.GetPage(index))
                {
                    double bitmapWidth = bmp.Width;
                    double bitmapHeight = bmp.Height;

                    if (width.HasValue && !height.HasValue)
                    {
                        // Scales the height by the ratio of the requested width to the page width.
                        double widthRatio = (double)width.Value / bmp.Width;
                        bitmapHeight = bmp.Height * widthRatio;
                    }
                    else if (!width.HasValue && height.HasValue)
                    {
                        // Scales the width by the ratio of the requested height to the page
                        // height.
                        double heightRatio = (double)height.Value / (double)bmp.Height;
                        bitmapWidth = bmp.Width * heightRatio;
                    }
                    else if (width.HasValue && height.HasValue)
                    {
                        bitmapWidth = width.Value;
                        bitmapHeight = height.Value;
                    }
                    else if (!width.HasValue && !height.HasValue && zoomFactor.HasValue)
                    {
                        bitmapWidth *= zoomFactor.Value;
                        bitmapHeight *= zoomFactor.Value;
                    }

                    // Per-call options win over ConvertOptions. Missing or unrecognised options
                    // fall back to a default LibtiffTiffConvertOptions, so TransformImage always
                    // receives an instance.
                    var tiffConvertOptions = GetTiffConvertOptions(convertOptions ?? this.ConvertOptions);

                    if (tiffConvertOptions == null)
                    {
                        tiffConvertOptions = new LibtiffTiffConvertOptions();
                    }

                    // Only Jpeg and Jpg produce JPEG output; every other non-TIFF type, such as
                    // Png or Gif, is saved as BMP.
                    var outputFormat = outputFileType == FileType.Jpeg || outputFileType == FileType.Jpg ? ImageFormat.Jpeg : ImageFormat.Bmp;
                    // Applies the colour depth and DPI from the options before any resizing.
                    using (Bitmap transformedBmp = TransformImage(bmp, tiffConvertOptions))
                    {
                        // A thumbnail is made only when both computed dimensions differ from the
                        // page. If either matches, for example at zoom 1, the transformed page is
                        // saved at its native size.
                        if (bitmapWidth != bmp.Width && bitmapHeight != bmp.Height)
                        {
                            // The required abort callback always returns false.
                            var thumbnailImage = transformedBmp.GetThumbnailImage((int)bitmapWidth, (int)bitmapHeight,
                                                        () => false,
                                                        IntPtr.Zero);
                            thumbnailImage.Save(output, outputFormat);
                            thumbnailImage.Dispose();
                        }
                        else
                        {
                            transformedBmp.Save(output, outputFormat);
                        }
                    }
                    // Rewinds so the caller can read the encoded image from its start.
                    output.Position = 0;
                }
            }
            else
            {
                using (var bmp = this.myTiffStream.GetPage(index))
                {
                    // The new adapter first tries to open output for reading. AddPage then reopens
                    // it in append mode and writes the page as a directory. convertOptions is
                    // passed on as given, and AddPage falls back to ConvertOptions itself.
                    MyTiffStream mStream = new MyTiffStream(output);
                    this.AddPage(mStream, bmp, convertOptions);
                    output.Position = 0;
                }
            }
        }

        /// <summary>
        /// Returns true when the bitmap differs from the requested size. It also returns true when
        /// the options set a non-zero DPI that differs from either axis; for example, a 300 dpi
        /// page with DPI 200 returns true even at the same size.
        /// </summary>
        private bool RequiresTransformation(Bitmap bitmap, int width, int height, LibtiffTiffConvertOptions options)
        {
            if (bitmap.Width != width ||
                    bitmap.Height != height ||
                    (options != null && options.DPI != 0 &&
                    (bitmap.HorizontalResolution != options.DPI || bitmap.VerticalResolution != options.DPI)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds GDI+ encoder parameters. SaveFlag is always set, Compression is added when the
        /// options resolve, and ColorDepth is added when the depth is positive, so the array holds
        /// 1, 2 or 3 entries. encoderValue must not be null because its Value is read
        /// unconditionally.
        /// </summary>
        private EncoderParameters GetEncoderParameters(IImageConvertOptions options, EncoderValue? encoderValue = EncoderValue.MultiFrame)
        {
            var tiffConvertOptions = GetTiffConvertOptions(options);

            // The size must match the number of slots filled below; for example, resolved options
            // with ColorDepth 0 give 2, leaving no third slot.
            var result = new EncoderParameters(tiffConvertOptions != null && tiffConvertOptions.ColorDepth > 0 ? 3 : (tiffConvertOptions != null ? 2 : 1));

            result.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)encoderValue.Value);
            if (tiffConvertOptions != null)
            {
                result.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)tiffConvertOptions.GetLibtiffValue((FileCompression?)null));
                if (tiffConvertOptions.ColorDepth > 0)
                {
                    result.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, (long)tiffConvertOptions.ColorDepth);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps ColorDepth to a pixel format: 1 gives 1bpp indexed, 8 gives 8bpp indexed, 24 or 32
        /// give 24bpp RGB, and 0 or any other value keeps the source format. When the format
        /// changes, a new bitmap is returned and the input is left unchanged. Otherwise the input
        /// bitmap itself is returned, with its resolution changed if DPI is set. Callers must
        /// compare references before disposing the result.
        /// </summary>
        public Bitmap TransformImage(Bitmap image, LibtiffTiffConvertOptions tiffConvertOptions)
        {
            var srcPixelFormat = image.PixelFormat;
            PixelFormat pixelFormatToBe = PixelFormat.Undefined;
            switch (tiffConvertOptions.ColorDepth)
            {
                case 1:
                    pixelFormatToBe = PixelFormat.Format1bppIndexed;
                    break;
                case 8:
                    pixelFormatToBe = PixelFormat.Format8bppIndexed;
                    break;
                case 32:
                case 24:
                    pixelFormatToBe = PixelFormat.Format24bppRgb;
                    break;
                case 0:
                default:
                    pixelFormatToBe = srcPixelFormat;
                    break;
            }

            if (pixelFormatToBe != srcPixelFormat)
            {
                // Clone runs on a copy decoded from an in-memory BMP, so the source bitmap is only
                // read. Only the converted clone outlives this block; the BMP copy and its stream
                // are disposed.
                using (var memStream = new MemoryStream())
                {
                    image.Save(memStream, ImageFormat.Bmp);
                    using (var clonedImage = new Bitmap(memStream))
                    {
                        var imageRect = new Rectangle(0, 0, image.Width, image.Height);
                        image = clonedImage.Clone(imageRect, pixelFormatToBe);
                    }
                }
            }

            // DPI 0 keeps the bitmap's existing resolution; any other value sets both axes to it.
            if (tiffConvertOptions.DPI != 0)
            {
                image.SetResolution(tiffConvertOptions.DPI, tiffConvertOptions.DPI);
            }

            return image;
        }

        /// <summary>
        /// Returns a LibtiffTiffConvertOptions instance as is and converts
        /// GenericTiffConvertOptions through ToDerived. It returns null for null or any other
        /// options type, and callers substitute defaults for null.
        /// </summary>
        private LibtiffTiffConvertOptions GetTiffConvertOptions(IImageConvertOptions options)
        {
            if (options != null)
            {
                if (options is LibtiffTiffConvertOptions)
                {
                    return options as LibtiffTiffConvertOptions;
                }
                else if (options is global::Contracts.TIFConvert.GenericTiffConvertOptions)
                {
                    return global::Contracts.CommonContracts.GenericConvertOptionsUtility.ToDerived<LibtiffTiffConvertOptions>(options as global::Contracts.TIFConvert.GenericTiffConvertOptions);
                }
            }

            return null;
        }

        public void SaveTo(Stream output)
        {
            throw new NotImplementedException();
        }

        public void SaveTo(string fileName)
        {
            throw new NotImplementedException();
        }

        public void CloseStream(bool overrideAutoDispose = false)
        {
            // Closes the stream the adapter wraps. The adapter's own Close callback leaves that
            // stream open, so this method, DisposeStream or the caller must close it.
            if (!this.AutoDisposesStream || overrideAutoDispose)
            {
                FileContainer.ContainerStream.Close();
            }
        }

        public void DisposeStream(bool overrideAutoDispose = false)
        {
            if (!this.AutoDisposesStream || overrideAutoDispose)
            {
                FileContainer.ContainerStream.Dispose();
            }
        }

        /// <summary>
        /// Rejects input types whose map entry lacks Insert. The stream is then decoded by GDI+ and
        /// appended to the converter's own stream as one page through AddPage; the bitmap is
        /// disposed afterwards.
        /// </summary>
        public void MergeImage(Stream stream, FileType fileType, IImageConvertOptions convertOptions = null)
        {
            // The type must be a key in the map, or the default Dictionary's indexer throws
            // KeyNotFoundException before the Insert check runs.
            if (!this.SupportedInputFileTypes[fileType].Contains(SupportedFeatures.Insert))
            {
                throw new NotSupportedException(String.Format("MergeImage is not supported for file format of {0}", fileType));
            }

            using (var newImage = (Bitmap)Bitmap.FromStream(stream))
            {
                this.AddPage(newImage, convertOptions);
            }
        }

        public FileType DefaultOutputFileType
        {
            get
            {
                // Always reports Tiff; the setter below stores nothing.
                return FileType.Tiff;
            }
            set
            {

            }
        }

        public void AddPage(Bitmap img, IImageConvertOptions convertOptions = null)
        {
            // Appends to the adapter created by the constructor, so the page goes into the input
            // stream itself.
            this.AddPage(this.myTiffStream, img, convertOptions);
        }

        /// <summary>
        /// Resolves the options and maps Compression and CompressionBW to LibTiff codes through
        /// GetLibtiffValue. When ConfigureFiles is set, it runs TransformImage first. The adapter
        /// then chooses the colour or bitonal code by the bitmap's pixel format and turns
        /// unsupported codes into LZW.
        /// </summary>
        public void AddPage(MyTiffStream tiffStream, Bitmap img, IImageConvertOptions convertOptions = null)
        {
            var tiffConvertOptions = GetTiffConvertOptions(convertOptions ?? this.ConvertOptions);

            if (tiffConvertOptions == null)
            {
                tiffConvertOptions = new LibtiffTiffConvertOptions();
            }
            var tiffCompression = (LibTiff.Classic.Compression)tiffConvertOptions.GetLibtiffValue(tiffConvertOptions.Compression);
            var tiffCompressionBW = (LibTiff.Classic.Compression)tiffConvertOptions.GetLibtiffValue(tiffConvertOptions.CompressionBW);
            // For a bitonal target, the colour code also becomes the bitonal code. For example, if
            // Compression maps to JPEG, a 1bpp page then fails the adapter's bitonal check and is
            // written as LZW instead of using CompressionBW.
            if (1 == tiffConvertOptions.ColorDepth || PixelFormat.Format1bppIndexed == img.PixelFormat)
            {
                tiffCompressionBW = tiffCompression;
            }
            // Quality is passed through unchecked; the adapter replaces values outside 0 to 100
            // with 95.
            int tiffJpegQuality = tiffConvertOptions.JpegQuality;

            // Without ConfigureFiles the bitmap is written as is, and ColorDepth and DPI are
            // ignored.
            if (tiffConvertOptions.ConfigureFiles)
            {
                var tempImg = this.TransformImage(img, tiffConvertOptions);
                tiffStream.AddPage(tempImg, tiffCompression, tiffCompressionBW, tiffJpegQuality);
                // TransformImage returns the same instance when the pixel format is unchanged.
                // Disposing it then would destroy the caller's bitmap, so only a newly created
                // bitmap is disposed.
                if (!ReferenceEquals(tempImg, img))
                {
                    tempImg.Dispose();
                }
            }
            else
            {
                tiffStream.AddPage(img, tiffCompression, tiffCompressionBW, tiffJpegQuality);
            }
        }

        /// <summary>
        /// Gets value of a TIFF tag
        /// </summary>
        /// <param name="tag">The TIFF tag</param>
        /// <returns>An array of field values</returns>
        public LibTiff.Classic.FieldValue[] GetTagValueFromStream(LibTiff.Classic.TiffTag tag)
        {
            // Reads from whichever directory the adapter last selected, for example through
            // GetPage or GetPageMetaData. It returns null when no LibTiff handle is open, as after
            // the GDI+ read fallback.
            var tiffReader = this.myTiffStream.libTiff;
            return tiffReader?.GetField(tag);
        }

        /// <summary>
        /// Leaves FileContainer and the adapter unset, so every member that uses them requires the
        /// public constructor instead.
        /// </summary>
        LibtiffFileConverter()
        {

        }

        public LibtiffFileConverter(Stream stream, FileType inputFileType)
        {
            // Only types present as keys in the input map pass; a present key is enough, whatever
            // features it lists.
            if (!this.SupportedInputFileTypes.ContainsKey(inputFileType))
            {
                throw new NotSupportedException("Input Filetype is not supported");
            }

            this.FileContainer = new LibtiffFileContainer(stream, inputFileType);
            // Building the adapter immediately tries to open the stream for reading and records
            // its page count.
            this.myTiffStream = new MyTiffStream(this.FileContainer.ContainerStream);
        }

        /// <summary>
        /// Releases the LibTiff handle and any GDI+ fallback bitmap. The container stream stays
        /// open, and members that use the adapter cannot be called afterwards because the reference
        /// is null.
        /// </summary>
        public void Dispose()
        {
            if (this.myTiffStream != null)
            {
                this.myTiffStream.Dispose();
                this.myTiffStream = null;
            }
        }

        bool mergedBefore = false;
        private MyTiffStream myTiffStream;

        /// <summary>
        /// Adapts a .NET stream to LibTiff's TiffStream callbacks and holds the single Tiff handle
        /// used for reading and appending. openMode records the handle's mode, and switching modes
        /// closes the handle and reopens it from offset 0. When LibTiff cannot open the stream for
        /// reading, a GDI+ multi-frame bitmap stands in, and GetPage serves pages from it.
        /// </summary>
        public class MyTiffStream : LibTiff.Classic.TiffStream
        {
            /// <summary>
            /// Mode codes for TiffReopen. openMode starts at 0, which matches none of them, so the
            /// first reopen always opens a handle.
            /// </summary>
            private const uint ReadMode = 1;
            private const uint WriteMode = 2;
            private const uint AppendMode = 3;

            /// <summary>
            /// Public fields; the outer converter reads libTiff and totalPageCount directly.
            /// </summary>
            public LibTiff.Classic.Tiff libTiff;
            public System.Drawing.Bitmap bitmapImage;
            System.Drawing.Imaging.FrameDimension bitmapFrameDimension;
            /// <summary>
            /// pageCount counts pages appended through this instance, starting at 0, and is written
            /// into PAGENUMBER. totalPageCount is the directory or frame count from the last open.
            /// </summary>
            public uint pageCount;
            public uint totalPageCount;
            System.IO.Stream fileStream;
            uint openMode;

            /// <summary>
            /// The stream is not rewound here, because TiffReopen seeks to 0 before opening. If
            /// neither LibTiff nor GDI+ can read it, the read fallback's catch leaves both handles
            /// null and totalPageCount at 0.
            /// </summary>
            public MyTiffStream(System.IO.Stream fs)
            {
                fileStream = fs;
                TiffReopen(ReadMode);
            }

            ~MyTiffStream()
            {
                this.Dispose();
            }

            /// <summary>
            /// A second call does nothing because each member is nulled after release. The wrapped
            /// stream is not closed, because the Close callback below is empty. TiffReopen calls
            /// this to drop the old handle before opening a new one.
            /// </summary>
            public void Dispose()
            {
                if (libTiff != null)
                {
                    libTiff.Close();
                    libTiff.Dispose();
                    libTiff = null;
                }
                bitmapFrameDimension = null;
                if (bitmapImage != null)
                {
                    bitmapImage.Dispose();
                    bitmapImage = null;
                }
            }
            /// <summary>
            /// Before switching, it takes the count from the open handle, so pages appended in
            /// append mode are counted. It then reopens from offset 0 in the new mode and recounts
            /// from the new handle. Reopening in the current mode keeps the handle and its selected
            /// directory. Finally, pageCount is clamped to totalPageCount.
            /// </summary>
            public void TiffReopen(uint open_mode)
            {
                if (openMode != 0 && libTiff != null)
                {
                    totalPageCount = (uint)libTiff.NumberOfDirectories();
                }
                if (open_mode != openMode)
                {
                    Dispose();
                    fileStream.Seek(0, System.IO.SeekOrigin.Begin);
                    string tmp = "r";
                    switch (open_mode)
                    {
                        case AppendMode:
                            tmp = "a";
                            break;
                        case WriteMode:
                            tmp = "w";
                            break;
                        default:
                            break;
                    }
                    // The first argument is the name LibTiff uses in its messages, and tmp is the
                    // mode: "r", "w" or "a". Passing this routes all of LibTiff's I/O through the
                    // overrides below.
                    libTiff = LibTiff.Classic.Tiff.ClientOpen("a", tmp, null, this);
                    if (libTiff == null)
                    {
                        // Only read mode falls back to GDI+; a failed open for writing or
                        // appending throws.
                        if (ReadMode == open_mode)
                        {
                            try
                            {
                                fileStream.Seek(0, System.IO.SeekOrigin.Begin);
                                // Loads the whole image through GDI+ and counts frames along its
                                // first frame dimension. This is the path for non-TIFF inputs such
                                // as Bmp, Gif, Jpg or Png.
                                bitmapImage = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(fileStream);
                                bitmapFrameDimension = new System.Drawing.Imaging.FrameDimension(bitmapImage.FrameDimensionsList[0]);
                                totalPageCount = (uint)bitmapImage.GetFrameCount(bitmapFrameDimension);
                            }
                            catch (Exception)
                            {
                                // On any failure the handles are released and totalPageCount keeps
                                // its previous value.
                                Dispose();
                            }
                        }
                        else
                        {
                            throw new ArgumentException("Invalid FileStream");
                        }
                    }
                    else
                    {
                        try
                        {
                            // A failure while counting is treated as an empty file rather than
                            // passed on.
                            totalPageCount = (uint)libTiff.NumberOfDirectories();
                        }
                        catch (Exception)
                        {
                            totalPageCount = 0;
                        }
                    }
                    // The mode is recorded even when opening failed, so a repeat call in the same
                    // mode does not retry.
                    this.openMode = open_mode;
                }

                // Keeps the running page number from exceeding the known page count.
                if (pageCount > totalPageCount)
                {
                    pageCount = totalPageCount;
                }
            }

            /// <summary>
            /// Decodes one page into a new bitmap that the caller owns. Native decoding handles RGB
            /// pages with at least three samples, 4- or 8-bit palette pages and 1-bit bilevel
            /// pages. Any ArgumentException raised along the way, including
            /// ArgumentOutOfRangeException and missing tags, is swallowed, and GDI+ decodes the
            /// page instead. An index at or beyond totalPageCount throws before the try block.
            /// </summary>
            public System.Drawing.Bitmap GetPage(int index)
            {
                Bitmap retBitmap = null;

                if (index >= totalPageCount)
                {
                    throw new ArgumentOutOfRangeException("Invalid index");
                }

                try
                {
                    TiffReopen(ReadMode);
                    if (libTiff == null)
                    {
                        throw new ArgumentException("Not Tiff FileStream");
                    }
                    // SetDirectory takes a short index; a failed selection throws an exception
                    // that the fallback below handles.
                    if (!libTiff.SetDirectory((Int16)index))
                    {
                        throw new ArgumentOutOfRangeException("Invalid index");
                    }

                    LibTiff.Classic.FieldValue[] value;
                    int samplesPerPixel = 1;
                    int bitsPerSample = 1;
                    int photometricInterpretation = 0;

                    // If BITSPERSAMPLE is missing, the defaults stay at 1 bit, 1 sample and
                    // photometric 0 (MINISWHITE), so the page is treated as bilevel.
                    value = libTiff.GetField(LibTiff.Classic.TiffTag.BITSPERSAMPLE);
                    if (value != null)
                    {
                        bitsPerSample = value[0].ToInt();

                        value = libTiff.GetField(LibTiff.Classic.TiffTag.SAMPLESPERPIXEL);
                        if (value == null)
                        {
                            throw new ArgumentException("No TiffTag.SAMPLESPERPIXEL");
                        }
                        samplesPerPixel = value[0].ToInt();

                        value = libTiff.GetField(LibTiff.Classic.TiffTag.PHOTOMETRIC);
                        if (value == null)
                        {
                            throw new ArgumentException("No TiffTag.PHOTOMETRIC");
                        }
                        photometricInterpretation = value[0].ToInt();
                    }

                    value = libTiff.GetField(LibTiff.Classic.TiffTag.IMAGEWIDTH);
                    if (value == null)
                    {
                        throw new ArgumentException("No TiffTag.IMAGEWIDTH");
                    }
                    int width = value[0].ToInt();

                    value = libTiff.GetField(LibTiff.Classic.TiffTag.IMAGELENGTH);
                    if (value == null)
                    {
                        throw new ArgumentException("No TiffTag.IMAGELENGTH");
                    }
                    int height = value[0].ToInt();

                    if (width <= 0 || height <= 0)
                    {
                        throw new ArgumentException("Invalid image size");
                    }

                    value = libTiff.GetField(LibTiff.Classic.TiffTag.XRESOLUTION);
                    if (value == null)
                    {
                        throw new ArgumentException("No TiffTag.XRESOLUTION");
                    }
                    // Resolutions are truncated to int.
                    int xResolution = value[0].ToInt();

                    value = libTiff.GetField(LibTiff.Classic.TiffTag.YRESOLUTION);
                    if (value == null)
                    {
                        throw new ArgumentException("No TiffTag.YRESOLUTION");
                    }
                    int yResolution = value[0].ToInt();

                    value = libTiff.GetField(LibTiff.Classic.TiffTag.RESOLUTIONUNIT);
                    if (value != null)
                    {
                        int resolutionUnit = value[0].ToInt();
                        // Unit 3 is centimetres. Multiplying by 2.54 with rounding gives dots per
                        // inch; for example, 118 becomes (118*254+50)/100 = 300.
                        if (3 == resolutionUnit)
                        {
                            xResolution = (xResolution * 254 + 50) / 100;
                            yResolution = (yResolution * 254 + 50) / 100;
                        }
                    }

                    value = libTiff.GetField(LibTiff.Classic.TiffTag.COMPRESSION);
                    if (value == null)
                    {
                        throw new ArgumentException("No TiffTag.COMPRESSION");
                    }
                    int compression = value[0].ToInt();
                    // For JPEG pages LibTiff is asked to return RGB. If that codec is available,
                    // the page is then decoded as RGB whatever photometric value is stored.
                    if (LibTiff.Classic.Compression.JPEG == (LibTiff.Classic.Compression)compression)
                    {
                        libTiff.SetField(LibTiff.Classic.TiffTag.JPEGCOLORMODE, LibTiff.Classic.JpegColorMode.RGB);
                        if (libTiff.IsCodecConfigured((LibTiff.Classic.Compression)compression))
                        {
                            photometricInterpretation = (int)LibTiff.Classic.Photometric.RGB;
                        }
                    }

                    // The scanline byte count sizes the row buffers and limits the samples per
                    // pixel that can be read below.
                    int linebytes = libTiff.ScanlineSize();
                    if (0 >= linebytes)
                    {
                        throw new ArgumentException("ScanlineSize is zero");
                    }

                    switch ((LibTiff.Classic.Photometric)photometricInterpretation)
                    {
                        case LibTiff.Classic.Photometric.RGB:
                            {
                                // A sample count of 0 is read as 3 and then capped at the bytes
                                // per pixel in a scanline. For example, width 100 with 400 line
                                // bytes allows 4, so RGBA is read and the fourth sample is
                                // skipped.
                                int spp = samplesPerPixel;
                                if (0 == spp)
                                {
                                    spp = 3;
                                }
                                int myspp = linebytes / width;
                                if (spp > myspp)
                                {
                                    spp = myspp;
                                }
                                if (spp < 3)
                                {
                                    throw new ArgumentException("Unsupported TiffTag.SAMPLESPERPIXEL");
                                }

                                retBitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, retBitmap.Width, retBitmap.Height);
                                System.Drawing.Imaging.BitmapData bmpData = retBitmap.LockBits(rect,
                                                                            System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                                            System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                                byte[] imgbytes = new byte[bmpData.Stride * bmpData.Height];
                                byte[] t1_buffer = new byte[linebytes];
                                // Reads row by row. GDI+ 24bpp stores pixels as B, G, R, so the
                                // first and third samples are swapped while copying into the
                                // stride-padded buffer.
                                for (int line = 0; line < retBitmap.Height; ++line)
                                {
                                    libTiff.ReadScanline(t1_buffer, line);
                                    for (int col = 0; col < retBitmap.Width; ++col)
                                    {
                                        int xx = col * 3;
                                        int t1_x = col * spp;
                                        imgbytes[bmpData.Stride * line + xx + 0] = t1_buffer[t1_x + 2];
                                        imgbytes[bmpData.Stride * line + xx + 1] = t1_buffer[t1_x + 1];
                                        imgbytes[bmpData.Stride * line + xx + 2] = t1_buffer[t1_x + 0];
                                    }
                                }
                                System.Runtime.InteropServices.Marshal.Copy(imgbytes, 0, bmpData.Scan0, imgbytes.Length);
                                retBitmap.UnlockBits(bmpData);
                                retBitmap.SetResolution(xResolution, yResolution);
                                return retBitmap;
                            }
                        case LibTiff.Classic.Photometric.PALETTE:
                            {
                                PixelFormat palettePixelFormat = PixelFormat.Undefined;
                                // Any other bit depth breaks out of the switch, and the page goes
                                // to the GDI+ fallback.
                                if (4 == bitsPerSample)
                                {
                                    palettePixelFormat = PixelFormat.Format4bppIndexed;
                                }
                                else if (8 == bitsPerSample)
                                {
                                    palettePixelFormat = PixelFormat.Format8bppIndexed;
                                }
                                else
                                {
                                    break;
                                }
                                value = libTiff.GetField(LibTiff.Classic.TiffTag.COLORMAP);
                                // Each of the three channels must hold at least 2^bits entries,
                                // for example 256 for 8 bits, so the palette loop below stays
                                // within them.
                                if (value == null || value.Length < 3 ||
                                    !(value[0].Value is ushort[]) || ((ushort[])value[0].Value).Length < (1 << bitsPerSample) ||
                                    !(value[1].Value is ushort[]) || ((ushort[])value[1].Value).Length < (1 << bitsPerSample) ||
                                    !(value[2].Value is ushort[]) || ((ushort[])value[2].Value).Length < (1 << bitsPerSample))
                                {
                                    throw new ArgumentException("No TiffTag.COLORMAP");
                                }
                                retBitmap = new System.Drawing.Bitmap(width, height, palettePixelFormat);
                                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, retBitmap.Width, retBitmap.Height);
                                System.Drawing.Imaging.BitmapData bmpData = retBitmap.LockBits(rect,
                                                                            System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                                            palettePixelFormat);
                                byte[] imgbytes = new byte[bmpData.Stride * bmpData.Height];
                                byte[] t1_buffer = new byte[linebytes];
                                // GDI+ rows are padded to a four-byte stride, so each row copies
                                // only the smaller of the scanline and the stride. Packed pixel
                                // indexes pass through unchanged.
                                int copyBytes = Math.Min(linebytes, bmpData.Stride);
                                for (int line = 0; line < retBitmap.Height; ++line)
                                {
                                    libTiff.ReadScanline(t1_buffer, line);
                                    for (int i = 0; i < copyBytes; i++)
                                    {
                                        imgbytes[bmpData.Stride * line + i] = t1_buffer[i];
                                    }
                                }
                                System.Runtime.InteropServices.Marshal.Copy(imgbytes, 0, bmpData.Scan0, imgbytes.Length);
                                retBitmap.UnlockBits(bmpData);
                                retBitmap.SetResolution(xResolution, yResolution);

                                // Fetched again after validation; color_count equals the minimum
                                // length checked above.
                                value = libTiff.GetField(LibTiff.Classic.TiffTag.COLORMAP);
                                int color_count = 1 << bitsPerSample;
                                var palette = retBitmap.Palette;
                                for (int i = 0; i < color_count; i++)
                                {
                                    // Each 16-bit colour-map value is masked to its low eight bits
                                    // before it goes into the GDI+ palette.
                                    int r = 0xff & ((ushort[])value[0].Value)[i];
                                    int g = 0xff & ((ushort[])value[1].Value)[i];
                                    int b = 0xff & ((ushort[])value[2].Value)[i];
                                    palette.Entries[i] = System.Drawing.Color.FromArgb(r, g, b);
                                }
                                retBitmap.Palette = palette;

                                return retBitmap;
                            }
                        case LibTiff.Classic.Photometric.MINISWHITE:
                        case LibTiff.Classic.Photometric.MINISBLACK:
                            // Only 1-bit grey pages are decoded natively; deeper greyscale breaks
                            // out to the GDI+ fallback.
                            if (1 == bitsPerSample)
                            {
                                retBitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
                                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, retBitmap.Width, retBitmap.Height);
                                System.Drawing.Imaging.BitmapData bmpData = retBitmap.LockBits(rect,
                                                                            System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                                            System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
                                byte[] imgbytes = new byte[bmpData.Stride * bmpData.Height];
                                byte[] t1_buffer = new byte[linebytes];
                                int copyBytes = Math.Min(linebytes, bmpData.Stride);
                                for (int line = 0; line < retBitmap.Height; ++line)
                                {
                                    libTiff.ReadScanline(t1_buffer, line);
                                    for (int i = 0; i < copyBytes; i++)
                                    {
                                        imgbytes[bmpData.Stride * line + i] = t1_buffer[i];
                                    }
                                }
                                System.Runtime.InteropServices.Marshal.Copy(imgbytes, 0, bmpData.Scan0, imgbytes.Length);
                                retBitmap.UnlockBits(bmpData);
                                retBitmap.SetResolution(xResolution, yResolution);

                                System.Drawing.Color black = System.Drawing.Color.FromArgb(255, 255, 255);
                                System.Drawing.Color white = System.Drawing.Color.FromArgb(0, 0, 0);
                                var palette = retBitmap.Palette;
                                // For photometric 0 (MINISWHITE), index 0 gets RGB 255,255,255 and
                                // index 1 gets 0,0,0. MINISBLACK gets the reverse order.
                                if (0 == photometricInterpretation)
                                {
                                    palette.Entries[0] = black;
                                    palette.Entries[1] = white;
                                }
                                else
                                {
                                    palette.Entries[0] = white;
                                    palette.Entries[1] = black;
                                }

                                retBitmap.Palette = palette;

                                return retBitmap;
                            }
                            // Greyscale deeper than 1 bit, and the default case, fall through to
                            // the GDI+ decoding below.
                            break;
                        default:
                            break;
                    }
                }
                catch (ArgumentException)
                {
                }

                // Reached when native decoding broke out or threw an ArgumentException; other
                // exceptions from LibTiff propagate. With a fallback bitmap, the frame is
                // selected, the whole bitmap is cloned, and the frame is selected again on the
                // clone.
                if (bitmapImage != null && bitmapFrameDimension != null)
                {
                    bitmapImage.SelectActiveFrame(bitmapFrameDimension, index);
                    retBitmap = (System.Drawing.Bitmap)bitmapImage.Clone();
                    retBitmap.SelectActiveFrame(bitmapFrameDimension, index);
                }
                else
                {
                    // Without a fallback bitmap, GDI+ decodes the stream from its start.
                    // totalPageCount is overwritten with the frame count before the index is
                    // checked again. The returned bitmap depends on fileStream, which GDI+
                    // requires to stay open while the image is in use.
                    fileStream.Seek(0, System.IO.SeekOrigin.Begin);
                    retBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(fileStream);
                    System.Drawing.Imaging.FrameDimension fd = new System.Drawing.Imaging.FrameDimension(retBitmap.FrameDimensionsList[0]);
                    totalPageCount = (uint)retBitmap.GetFrameCount(fd);
                    if (index >= totalPageCount)
                    {
                        throw new ArgumentOutOfRangeException("Invalid index");
                    }
                    retBitmap.SelectActiveFrame(fd, index);
                }

                return retBitmap;
            }

            /// <summary>
            /// Rotates a clone, so the input is untouched; any angle other than 90, 180 or 270
            /// returns an unrotated copy. The caller disposes the result.
            /// </summary>
            public System.Drawing.Bitmap RotateImage(System.Drawing.Bitmap image, global::Contracts.TIFConvert.TIFRotation angle)
            {
                System.Drawing.Bitmap retBmp = (System.Drawing.Bitmap)image.Clone();
                switch (angle)
                {
                    case global::Contracts.TIFConvert.TIFRotation.Ninety:
                        retBmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case global::Contracts.TIFConvert.TIFRotation.OneEighty:
                        retBmp.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case global::Contracts.TIFConvert.TIFRotation.TwoSeventy:
                        retBmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                }
                return retBmp;
            }

            /// <summary>
            /// Returns without action for an out-of-range index or when no LibTiff handle is open.
            /// Otherwise it leaves the adapter in read mode with the page's directory selected.
            /// </summary>
            public void GetPageMetaData(int index,
                                        double? width, double? height)
            {
                if (index >= totalPageCount)
                {
                    return;
                }

                TiffReopen(ReadMode);
                if (libTiff == null)
                {
                    return;
                }
                libTiff.SetDirectory((Int16)index);

                LibTiff.Classic.FieldValue[] value;
                value = libTiff.GetField(LibTiff.Classic.TiffTag.IMAGEWIDTH);
                width = value[0].ToDouble();
                value = libTiff.GetField(LibTiff.Classic.TiffTag.IMAGELENGTH);
                height = value[0].ToDouble();
            }

            /// <summary>
            /// Appends one bitmap as a new directory. Colour pages accept NONE, LZW, OJPEG or JPEG,
            /// and bilevel pages accept NONE, CCITT RLE, Fax3, Fax4 or LZW; anything else becomes
            /// LZW. The pixel format picks the tags: 1bpp as bilevel, 4 and 8bpp indexed as
            /// palette, and any other format converted to 24bpp RGB.
            /// </summary>
            public void AddPage(System.Drawing.Bitmap bmp,
                                LibTiff.Classic.Compression tiffCompression,
                                LibTiff.Classic.Compression tiffCompressionBW,
                                int tiffJpegQuality)
            {
                switch (tiffCompression)
                {
                    case LibTiff.Classic.Compression.NONE:
                    case LibTiff.Classic.Compression.LZW:
                    case LibTiff.Classic.Compression.OJPEG:
                    case LibTiff.Classic.Compression.JPEG:
                        break;
                    default:
                        tiffCompression = LibTiff.Classic.Compression.LZW;
                        break;
                }
                switch (tiffCompressionBW)
                {
                    case LibTiff.Classic.Compression.NONE:
                    case LibTiff.Classic.Compression.CCITTRLE:
                    case LibTiff.Classic.Compression.CCITTFAX3:
                    case LibTiff.Classic.Compression.CCITTFAX4:
                    case LibTiff.Classic.Compression.LZW:
                        break;
                    default:
                        tiffCompressionBW = LibTiff.Classic.Compression.LZW;
                        break;
                }

                // Append mode is needed before any field is set. The first append after reading
                // closes the read handle and reopens the stream from offset 0.
                TiffReopen(AppendMode);
                // For example, the second page appended through this instance gets PAGENUMBER 2,2.
                ++pageCount;

                int bitsPerSample = 0;
                int samplesPerPixel = 0;
                LibTiff.Classic.Compression compression = LibTiff.Classic.Compression.LZW;
                LibTiff.Classic.Photometric photometricInterpretation = LibTiff.Classic.Photometric.RGB;
                System.Drawing.Imaging.PixelFormat pixelFormat = bmp.PixelFormat;

                switch (bmp.PixelFormat)
                {
                    case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                        bitsPerSample = 1;
                        samplesPerPixel = 1;
                        compression = tiffCompressionBW;
                        // A first palette entry with red 0 is written as MINISBLACK, where 0 is
                        // black, and anything else as MINISWHITE; only the red channel is tested.
                        photometricInterpretation = bmp.Palette.Entries[0].R == 0 ? LibTiff.Classic.Photometric.MINISBLACK : LibTiff.Classic.Photometric.MINISWHITE;
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                        bitsPerSample = 4;
                        samplesPerPixel = 1;
                        compression = tiffCompression;
                        photometricInterpretation = LibTiff.Classic.Photometric.PALETTE;
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                        bitsPerSample = 8;
                        samplesPerPixel = 1;
                        compression = tiffCompression;
                        photometricInterpretation = LibTiff.Classic.Photometric.PALETTE;
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    default:
                        bitsPerSample = 8;
                        samplesPerPixel = 3;
                        compression = tiffCompression;
                        photometricInterpretation = LibTiff.Classic.Photometric.RGB;
                        pixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                        break;
                }

                libTiff.SetField(LibTiff.Classic.TiffTag.SUBFILETYPE, LibTiff.Classic.FileType.PAGE);
                libTiff.SetField(LibTiff.Classic.TiffTag.PAGENUMBER, pageCount, pageCount);
                libTiff.SetField(LibTiff.Classic.TiffTag.IMAGEWIDTH, bmp.Width);
                libTiff.SetField(LibTiff.Classic.TiffTag.IMAGELENGTH, bmp.Height);
                // One strip holds the whole image, which the JPEG branch relies on when it writes
                // strip 0.
                libTiff.SetField(LibTiff.Classic.TiffTag.ROWSPERSTRIP, bmp.Height);
                libTiff.SetField(LibTiff.Classic.TiffTag.FILLORDER, LibTiff.Classic.FillOrder.MSB2LSB);
                // Resolutions are written in dots per inch, matching the fixed inch unit below.
                libTiff.SetField(LibTiff.Classic.TiffTag.XRESOLUTION, bmp.HorizontalResolution);
                libTiff.SetField(LibTiff.Classic.TiffTag.YRESOLUTION, bmp.VerticalResolution);
                libTiff.SetField(LibTiff.Classic.TiffTag.RESOLUTIONUNIT, LibTiff.Classic.ResUnit.INCH);
                libTiff.SetField(LibTiff.Classic.TiffTag.PLANARCONFIG, LibTiff.Classic.PlanarConfig.CONTIG);
                libTiff.SetField(LibTiff.Classic.TiffTag.COMPRESSION, compression);
                // Encodes the page with GDI+ at the chosen quality and stores the whole JPEG
                // stream as raw strip 0. The tags declare 8-bit YCbCr with 3 samples whatever the
                // source format. Quality outside 0 to 100 becomes 95.
                if (LibTiff.Classic.Compression.JPEG == compression)
                {
                    libTiff.SetField(LibTiff.Classic.TiffTag.BITSPERSAMPLE, 8);
                    libTiff.SetField(LibTiff.Classic.TiffTag.SAMPLESPERPIXEL, 3);
                    libTiff.SetField(LibTiff.Classic.TiffTag.PHOTOMETRIC, LibTiff.Classic.Photometric.YCBCR);
                    if (0 > tiffJpegQuality || 100 < tiffJpegQuality)
                    {
                        tiffJpegQuality = 95;
                    }
                    libTiff.SetField(LibTiff.Classic.TiffTag.JPEGQUALITY, tiffJpegQuality);
                    libTiff.SetField(LibTiff.Classic.TiffTag.JPEGCOLORMODE, LibTiff.Classic.JpegColorMode.RGB);
                    using (System.IO.MemoryStream jpegStream = new System.IO.MemoryStream())
                    {
                        System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                        encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)tiffJpegQuality);
                        // Single throws if the decoder list holds no JPEG entry or more than one.
                        System.Drawing.Imaging.ImageCodecInfo jpegCodecInfo = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders()
                            .Single(codec => codec.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
                        bmp.Save(jpegStream, jpegCodecInfo, encoderParameters);
                        jpegStream.Seek(0, System.IO.SeekOrigin.Begin);
                        byte[] jpegData = new byte[jpegStream.Length];
                        jpegStream.Read(jpegData, 0, jpegData.Length);
                        libTiff.WriteRawStrip(0, jpegData, jpegData.Length);
                    }
                }
                else
                {
                    libTiff.SetField(LibTiff.Classic.TiffTag.BITSPERSAMPLE, bitsPerSample);
                    libTiff.SetField(LibTiff.Classic.TiffTag.SAMPLESPERPIXEL, samplesPerPixel);
                    libTiff.SetField(LibTiff.Classic.TiffTag.PHOTOMETRIC, photometricInterpretation);
                    if (photometricInterpretation == LibTiff.Classic.Photometric.PALETTE)
                    {
                        // Widens each 8-bit channel to 16 bits by multiplying by 257: 255 becomes
                        // 65535 and 128 becomes 32896. Slots beyond the bitmap's palette are
                        // written as black.
                        int color_count = 1 << bitsPerSample;
                        ushort[] cmap_red = new ushort[color_count];
                        ushort[] cmap_green = new ushort[color_count];
                        ushort[] cmap_blue = new ushort[color_count];
                        for (int i = 0; i < color_count; i++)
                        {
                            if (i >= bmp.Palette.Entries.Length)
                            {
                                cmap_red[i] = 0;
                                cmap_green[i] = 0;
                                cmap_blue[i] = 0;
                            }
                            else
                            {
                                cmap_red[i] = (ushort)(bmp.Palette.Entries[i].R * 257);
                                cmap_green[i] = (ushort)(bmp.Palette.Entries[i].G * 257);
                                cmap_blue[i] = (ushort)(bmp.Palette.Entries[i].B * 257);
                            }
                        }
                        libTiff.SetField(LibTiff.Classic.TiffTag.COLORMAP, cmap_red, cmap_green, cmap_blue);
                    }
                    // The row length equals the GDI+ stride. For example, a 24bpp page of width 5
                    // has 15 data bytes in a 16-byte stride, so the offset steps by 16 while each
                    // scanline takes the row's leading bytes.
                    byte[] imgbytes = getImageRasterBytes(bmp, pixelFormat);
                    int rowlength = imgbytes.Length / bmp.Height;
                    // Turns the GDI+ B, G, R order into TIFF's R, G, B before the rows are
                    // written.
                    convertSamples(imgbytes, bmp.Width, bmp.Height, samplesPerPixel);
                    for (int offset = 0, row = 0; row < bmp.Height; row++)
                    {
                        libTiff.WriteScanline(imgbytes, offset, row, 0);
                        offset += rowlength;
                    }
                }

                // Finishes this directory, so the next AddPage starts a new one.
                libTiff.WriteDirectory();
            }

            /// <summary>
            /// Locks the bitmap in the requested format, so GDI+ converts, for example, 32bpp ARGB
            /// to 24bpp during the copy. The result includes stride padding, and the method returns
            /// null on any failure.
            /// </summary>
            static byte[] getImageRasterBytes(System.Drawing.Bitmap bmp, System.Drawing.Imaging.PixelFormat format)
            {
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
                byte[] bits = null;
                try
                {
                    System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, format);
                    bits = new byte[bmpdata.Stride * bmpdata.Height];
                    System.Runtime.InteropServices.Marshal.Copy(bmpdata.Scan0, bits, 0, bits.Length);
                    bmp.UnlockBits(bmpdata);
                }
                catch
                {
                    return null;
                }
                return bits;
            }

            /// <summary>
            /// Acts only on 3 samples per pixel and swaps the first and third byte of each pixel.
            /// The stride comes from data length divided by height, so padding bytes past width*3
            /// are untouched.
            /// </summary>
            static void convertSamples(byte[] data, int width, int height, int spp)
            {
                if (3 != spp)
                {
                    return;
                }
                int stride = data.Length / height;
                for (int yy = 0; yy < height; yy++)
                {
                    int rowOffset = stride * yy;
                    int endOfRow = rowOffset + width * spp;
                    for (int ii = rowOffset; ii < endOfRow; ii += spp)
                    {
                        byte t2 = data[ii + 2];
                        data[ii + 2] = data[ii];
                        data[ii] = t2;
                    }
                }
            }

            public override int Read(object clientData, byte[] buffer, int offset, int count)
            {
                // The I/O callbacks forward straight to the wrapped stream at its current
                // position; LibTiff positions it through Seek.
                return fileStream.Read(buffer, offset, count);
            }

            public override void Write(object clientData, byte[] buffer, int offset, int count)
            {
                fileStream.Write(buffer, offset, count);
            }

            public override long Seek(object clientData, long offset, System.IO.SeekOrigin whence)
            {
                return fileStream.Seek(offset, whence);
            }

            /// <summary>
            /// Left empty, so closing or disposing the Tiff handle never closes the wrapped stream.
            /// </summary>
            public override void Close(object clientData)
            {
            }

            public override long Size(object clientData)
            {
                return fileStream.Length;
            }
        }
    }
}

/*
 * Collects every setting for one save. A shared data object holds the format, color management,
 * threading and FTP fields, and there is one option object per image format plus one for internet
 * options. All sub-objects are created with the instance and exposed through get-only properties,
 * so callers change them in place rather than replacing them. The Format setter rejects formats
 * the library cannot write. Validate rejects a progressive Exif save, and Update refreshes the
 * internet options.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Drarivan.ImagXpressSdk
{
    public class SaveOptions
    {
        /// <summary>
        /// Backing store exposed through Data; the simple properties below write straight into it.
        /// </summary>
        internal SaveOptionsData _data = new SaveOptionsData();
        /// <summary>
        /// Every sub-object is created here and never reassigned, so none of the getters below
        /// returns null.
        /// </summary>
        private SaveOptionsAnnotations _saveOptionsAnnotations = new SaveOptionsAnnotations();
        private SaveOptionsWsq _saveOptionsWsq = new SaveOptionsWsq();
        private SaveOptionsJls _saveOptionsJls = new SaveOptionsJls();
        private SaveOptionsLjp _saveOptionsLjp = new SaveOptionsLjp();
        private SaveOptionsPdf _saveOptionsPdf = new SaveOptionsPdf();
        private SaveOptionsExif _saveOptionsExif = new SaveOptionsExif();
        private SaveOptionsTiff _saveOptionsTiff = new SaveOptionsTiff();
        private SaveOptionsPng _saveOptionsPng = new SaveOptionsPng();
        private SaveOptionsGif _saveOptionsGif = new SaveOptionsGif();
        private SaveOptionsJpeg _saveOptionsJpeg = new SaveOptionsJpeg();
        private SaveOptionsJp2 _saveOptionsJp2 = new SaveOptionsJp2();
        private SaveOptionsJbig2 _saveOptionsJbig2 = new SaveOptionsJbig2();
        private SaveOptionsPic _saveOptionsPic = new SaveOptionsPic();
        private SaveOptionsDcx _saveOptionsDcx = new SaveOptionsDcx();
        private SaveOptionsIcon _saveOptionsIcon = new SaveOptionsIcon();
        private SaveOptionsJpegXR _saveOptionsJpegXR = new SaveOptionsJpegXR();
        private SaveOptionsModca _saveOptionsModca = new SaveOptionsModca();
        private SaveOptionsBmp _saveOptionsBmp = new SaveOptionsBmp();
        private InternetOptions _internetOptions = new InternetOptions();

        public SaveOptions()
        {
            InitializeData();
        }

        private void InitializeData()
        {
            // Unknown is the starting format even though the Format setter refuses to accept it;
            // it stays until a caller sets a writable format.
            _data.format = ImageXFormat.Unknown;
            _data.saveToBuffer = false;
            _data.bufferHandle = System.IntPtr.Zero;
            _data.useEmbeddedColorManagement = false;
            // Images is the starting intent, and embedded color management starts off.
            _data.icmIntent = RenderIntent.Images;
            _data.numberOfThreadsAllowed = 1;
            _data.saveFtpBuffered = false;
        }

        internal SaveOptionsData Data
        {
            get { return _data; }
        }

        internal void Update()
        {
            // Only the internet options are refreshed; the format option objects are left as they
            // are.
            _internetOptions.Update();
        }

        /// <summary>
        /// Default setting is to detect the image format by checking the extension of the filename.
        /// Valid formats are defined by the ImageXFormat Enumeration.
        /// </summary>
        public ImageXFormat Format
        {
            get { return _data.format; }
            set
            {
                // Example: setting ImageXFormat.Wmf throws ImagXpressException with
                // ErrorInvalidOption and leaves the stored format unchanged, while a format not
                // listed, such as Exif, is stored.
                switch (value)
                {
                    case ImageXFormat.Unknown:
                    case ImageXFormat.Wmf:
                    case ImageXFormat.Emf:
                    case ImageXFormat.CameraRaw:
                    case ImageXFormat.Cad:
                    case ImageXFormat.C4:
                        // The message is formatted with the current UI culture and names the
                        // rejected format.
                        throw new ImagXpressException(Result.ErrorInvalidOption, string.Format(System.Globalization.CultureInfo.CurrentUICulture, "Format = ImageXFormat.{0} is not a valid option.\nImagXpress does not save this type of file.", value.ToString()));

                    default:
                        _data.format = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Object containing save options for what format the file is saved in when
        /// autoformat is enabled for saves. 
        /// </summary>
        public SaveOptionsAnnotations Annotations
        {
            get { return _saveOptionsAnnotations; }
        }

        /// <summary>
        /// Object containing save options relating to using the Drarivan proxy
        /// </summary>
        public InternetOptions Internet
        {
            get { return _internetOptions; }
        }

        public SaveOptionsExif Exif
        {
            get { return _saveOptionsExif; }
        }

        public SaveOptionsGif Gif
        {
            get { return _saveOptionsGif; }
        }

        public SaveOptionsJls Jls
        {
            get { return _saveOptionsJls; }
        }

        public SaveOptionsJp2 Jp2
        {
            get { return _saveOptionsJp2; }
        }
        public SaveOptionsJbig2 Jbig2
        {
            get { return _saveOptionsJbig2; }
        }

        public SaveOptionsJpeg Jpeg
        {
            get { return _saveOptionsJpeg; }
        }

        public SaveOptionsLjp Ljp
        {
            get { return _saveOptionsLjp; }
        }
        
        /// <summary>
        /// This class contains options that are used when working with PDF files.
        /// </summary>
        [Obsolete("PDF support is deprecated in ImagXpress, please use PDF Xpress instead for PDF support.")]
        public SaveOptionsPdf Pdf
        {
            // Still returns the live PDF options object; the Obsolete attribute only marks the
            // member as deprecated for callers.
            get { return _saveOptionsPdf; }
        }

        public SaveOptionsPic Pic
        {
            get { return _saveOptionsPic; }
        }

        public SaveOptionsPng Png
        {
            get { return _saveOptionsPng; }
        }

        public SaveOptionsTiff Tiff
        {
            get { return _saveOptionsTiff; }
        }
        /// <summary>
        /// Gets the saved value of the object's wsq property.
        /// </summary>
        public SaveOptionsWsq Wsq
        {
            get { return _saveOptionsWsq; }
        }
        /// <summary>
        /// Gets the saved value of the object's dcx property.
        /// </summary>
        public SaveOptionsDcx Dcx
        {
            get { return _saveOptionsDcx; }
        }
        
        /// <summary>
        /// Gets the saved value of the object's icon property.
        /// </summary>
        public SaveOptionsIcon Icon
        {
            get { return _saveOptionsIcon; }
        }

        /// <summary>
        /// Enable or disable use of ordered embedded color management profiles with the render mode set to auto.
        /// Default setting: false.
        /// </summary>
        public bool UseEmbeddedColorManagement
        {
            get { return _data.useEmbeddedColorManagement; }
            set { _data.useEmbeddedColorManagement = value; }
        }

        /// <summary>
        /// Sets the color management profile that will be used to create the Icc corrected image.
        /// </summary>
        public string TargetProfileName
        {
            get { return _data.icmTargetProfileName; }
            set { _data.icmTargetProfileName = value; }
        }

        /// <summary>
        /// Setting the ColorRenderIntent alters the color management intent used to render the image.  
        /// Selecting an Intent option other than DefaultIntent will force disabling of the automatic embedded color management usage.
        /// In this case, you must provide a custom profile if you use the UseExternalColorManagement option.
        /// The color intent cannot be set if the save option Format is set to ImageXFormat.CameraRaw (i.e., saving to CAMERARAW format).
        /// <para>RenderIntent.DepotDefault - Default value. Causes the renderer to determine the color management intent.</para>
        /// <para>RenderIntent.Images - Causes colors to be rendered with the (human) perceptual quality intent. This render intent - Images is used to improve the appearance of the output image.  Images are rendered using a different table that favors shades of gray to be rendered with the edges between shades being the maximum differentiation that will fit within the colors that are available.  This produces natural looking gray values that look very similar to the original.</para>
        /// <para>RenderIntent.Graphics - Causes colors to be rendered with a compromise between contrast intent and saturation intent. See below for a description of the Saturation and Contrast Intents.</para>
        ///<para> RenderIntent.SaturationIntent - Causes the renderer to ignore the actual color coordinates in the source gamut as long as a neutral white point in the source remains neutral in the output. This minimizes color quantization in nonneutral color ranges in the output gamut.</para>
        /// <para>RenderIntent.ContrastIntent - Causes the renderer to scale the source gamut to fill the output gamut completely. This causes less saturated colors in the destination to be pulled out of the gamut in order to preserve contrast.</para>
        /// </summary>
        public RenderIntent ColorRenderIntent
        {
            get { return _data.icmIntent; }
            set { _data.icmIntent = value; }
        }

        /// <summary>
        /// This is the number of threads allowed when the encoder is creating this image and is only used when the
        /// image to be saved is TIFF OJPEG compression &amp; one of the Drarivan JPEG converters is licensed.
        /// The OJPEG standard is inherently unsafe so we are only trusting that we can decompress those
        /// images in this single threaded mode. With all other JPEG save options; we only need to load an
        /// individual 8x8 block into memory rather than the entire file.
        /// </summary>
        public int LibraryNumberOfThreadsAllowed
        {
            get { return _data.numberOfThreadsAllowed; }
            // Stored without a range check; the default from InitializeData is 1.
            set { _data.numberOfThreadsAllowed = value; }
        }

        public SaveOptionsJpegXR JpegXR
        {
            get { return _saveOptionsJpegXR; }
        }

        public SaveOptionsModca Modca
        {
            get { return _saveOptionsModca; }
        }
        /// <summary>
        /// If true, when saving files to ftp, ImagXpress will wait until the image is complete to ftp.
        /// </summary>
        public bool BufferFtp
        {
            get { return _data.saveFtpBuffered; }
            // Starts false from InitializeData and is stored as given.
            set { _data.saveFtpBuffered = value; }
        }

        /// <summary>
        /// Properties for BMP encoding
        /// </summary>
        public SaveOptionsBmp Bmp
        {
            get { return _saveOptionsBmp; }
        }

        internal void Validate()
        {
            // Checks a rule that spans two objects, which no single setter can enforce: the Exif
            // format together with progressive JPEG throws, while Exif with non-progressive JPEG,
            // or progressive JPEG with another format, passes.
            if (this.Format == ImageXFormat.Exif && this.Jpeg.Progressive == true)
            {
                throw new ImagXpressException(Result.ErrorInvalidOption, "Format = ImageXFormat.Exif conflicts with Jpeg.Progressive = true.\nCannot create an Exif image that is progressive.");
            }
        }

    }
}

/*
 * Holds TIFF load settings in a LoadOptionsTiffData record exposed internally through Data. The
 * settings are the IFD offset at which tag reading starts, a special-handling flag for
 * JPEG-encoded TIFFs, and whether the orientation tag is honored. Defaults are offset 0, special
 * handling off and orientation honored. Only the offset setter checks its input.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for loading TIF images.
    /// </summary>
    public class LoadOptionsTiff
    {
        internal LoadOptionsTiffData _data = new LoadOptionsTiffData();

        /// <summary>
        /// Initializes TiffLoadOptions instance.
        /// </summary>
        public LoadOptionsTiff()
        {
            InitializeData();
        }
        private void InitializeData()
        {
            _data.ifdOffset = 0;
            _data.specialHandling = false;
            // Orientation is honored unless a caller turns it off, so a default load reorients
            // images according to their tag.
            _data.honorOrientationTag = true;
        }
        internal LoadOptionsTiffData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets or sets the load offset for tag sets for a TIF file.
        /// </summary>
        public int IFDOffset
        {
            get { return _data.ifdOffset; }
            set 
            {
                // Zero and positive offsets are stored; a negative one such as -4 is never stored
                // and is instead reported to ErrorHandler as ErrorInvalidPropertyValue, with an
                // ArgumentOutOfRangeException that carries the same formatted text.
                if (value >= 0)
                    _data.ifdOffset = value;
                else
                {
                    string sRetVal;
                    sRetVal = String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                        "IFDOffset: {0}, must be greater than or equal to 0.", value);
                    System.ArgumentOutOfRangeException ex =	new System.ArgumentOutOfRangeException(sRetVal);					
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, sRetVal, ex);  					
                }
            }
        }
        /// <summary>
        /// Gets or sets a Boolean value indicating whether special handling is enabled
        /// when loading JPEG-encoded TIFF files.
        /// </summary>
        public bool SpecialHandling
        {
            get { return _data.specialHandling; }
            set { _data.specialHandling = value; }
        }
        /// <summary>
        /// Gets or sets a Boolean value indicating whether
        /// TIFF images to reoriented based on the orientation tag
        /// </summary>
        public bool HonorOrientationTag
        {
            get { return _data.honorOrientationTag; }
            set { _data.honorOrientationTag = value;}
        }
    }
}

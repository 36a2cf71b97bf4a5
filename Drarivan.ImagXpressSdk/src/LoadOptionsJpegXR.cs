/*
 * Holds the JPEG XR post-processing filter used when loading, kept as an int in a
 * LoadOptionsJpegXRData record that other code reads through the internal Data property. The
 * property converts between that int and the JpegXRPostProcessFilter enum, and checks the range
 * before storing.
 */
using System;
using System.Linq;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for loading JpegXR images. 
    /// </summary>
    public class LoadOptionsJpegXR
    {
        internal LoadOptionsJpegXRData _data = new LoadOptionsJpegXRData();

        /// <summary>
        /// Initializes LoadOptionsJpegXR instance.
        /// </summary>
        public LoadOptionsJpegXR()
        {
            InitializeData();
        }

        private void InitializeData()
        {
			// Stored as the enum's underlying integer, so the record carries a plain number rather
			// than the enum type.
			_data.postProcessingFilter = (int) JpegXRPostProcessFilter.None;
        }
        internal LoadOptionsJpegXRData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets or sets the filter to be used for post processing
        /// the JpegXR Image
        /// </summary>
        public JpegXRPostProcessFilter PostProcessingFilter
        {
            get { return (JpegXRPostProcessFilter)_data.postProcessingFilter; }
            set 
            {
                // The check depends on the enum order from None to VeryStrong; a value outside that
                // span, such as an integer cast to the enum, is reported to ErrorHandler as
                // ErrorInvalidPropertyValue with an ArgumentOutOfRangeException.
                if (value < JpegXRPostProcessFilter.None || value > JpegXRPostProcessFilter.VeryStrong)
                {
                    string sRetVal;
                    sRetVal = String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                        "PostProcessingFilter: {0}. Legal values can range only from 0 to 4 .", value);
                    System.ArgumentOutOfRangeException ex = new System.ArgumentOutOfRangeException(sRetVal);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, sRetVal, ex);
                }
                _data.postProcessingFilter = (int)value; 
            }
        }
    }
}

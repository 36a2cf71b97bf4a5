using System;
using System.Globalization;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Contains JpegXR save options for the <see cref="ImageX.SaveOptions Property">ImageX.SaveOptions.JpegXR</see> property.
    /// </summary>
    public class SaveOptionsJpegXR
    {
        internal SaveOptionsJpegXRData _data = new SaveOptionsJpegXRData();

        public SaveOptionsJpegXR()
        {
            InitializeData();
        }

        /// <summary>
        /// Initialize the data structure
        /// </summary>
        private void InitializeData()
        {
            _data.quantization = 1;
            _data.frequencyOrdering = 0;
            _data.chromaSubSampling = 4;
        }

        /// <summary>
        /// <see cref="SaveOptionsJpegXRData">SaveOptionsJpegXRData</see> that is used to initialize this object
        /// </summary>
        internal SaveOptionsJpegXRData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Quantization level for JPEG baseline algorithm
        /// </summary>
        public int Quantization
        {
            get { return _data.quantization; }
            set 
            {
                // value must be between 1 and 255
                if ( value < 1 || value > 255 )
                {
                    // local function variables
                    System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
                    string errorMessage = "Invalid quantization: {0}, range is 1 to 255";
                    string errorDetails;
                    System.ArgumentException argumentException;

                    // format errorMessage with argument and error code
                    errorDetails = String.Format(culture, errorMessage, value);
                    argumentException = new System.ArgumentException(errorDetails);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidOption, errorDetails, argumentException);                
                }

                _data.quantization = value;
            }
        }

        /// <summary>
        /// Chroma subsampling
        /// </summary>
        public JpegXRSubSampling ChromaSubSampling
        {
            get { return (JpegXRSubSampling)_data.chromaSubSampling; }
            set { _data.chromaSubSampling = (int)value; }        
        }

        /// <summary>
        /// Frequency order of the coefficients
        /// </summary>
        public bool FrequencyOrdering
        {
            get    
            {                
                // 1 is true and 0 is false
                if (_data.frequencyOrdering != 0)
                    return true;
                else
                    return false;                
            }
            set { _data.frequencyOrdering = value ? 1 : 0; }        
        }
    }
}

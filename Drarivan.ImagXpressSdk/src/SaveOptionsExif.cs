/*
 * Holds the EXIF thumbnail size used when saving, in a SaveOptionsExifData record exposed
 * internally through Data. The size starts at 0, and the setter checks it against a fixed range
 * before storing it.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving EXIF thumbnails.
    /// </summary>
    public class SaveOptionsExif
    {
        internal SaveOptionsExifData _data = new SaveOptionsExifData();

        /// <summary>
        /// Initializes SaveOptionsExif instance.
        /// </summary>
        public SaveOptionsExif()
        {
            InitializeData();
        }
        private void InitializeData()
        {
            _data.thumbnailSize = 0;
        }
        internal SaveOptionsExifData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets or sets the size of the EXIF thumbnail.
        /// </summary>
        public int ThumbnailSize
        {
            get { return _data.thumbnailSize; }
            set 
            {
                int iValue = (int)value;
                // Accepts 0 through 3 or 16 through 1024 inclusive; a value such as -1, 4 or 1025 is reported to
                // ErrorHandler as ErrorInvalidOption, together with an ArgumentException that
                // carries the formatted message.
                if (iValue < 0 || iValue > 1024 || (iValue > 3 && iValue < 16))
                {
                    System.ArgumentException ExceptionToThrow =
                        new System.ArgumentException(
                            String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                            "Invalid Thumbnail Size: {0}, range is 0 to 3 (none, 1/4, 1/16, 1/256) or 16 upto 1024 pixels Width and Height", value));
                    ErrorHandler.HandleError(this, Result.ErrorInvalidOption, ExceptionToThrow.Message, ExceptionToThrow);
                };
                _data.thumbnailSize = value; 
            }
        }
    }
}

/*
 * Holds the PIC save password in a SaveOptionsPicData record that other code reads through the
 * internal Data property. The password starts empty, and the setter enforces a length limit before
 * storing.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving PIC files.
    /// </summary>
    public class SaveOptionsPic
    {
        /// <summary>
        /// Maximum password length in characters; the setter accepts up to and including this many.
        /// </summary>
        private const int PIC_PASSWORD_SIZE = 8;
        internal SaveOptionsPicData _data = new SaveOptionsPicData();

        /// <summary>
        /// Initializes SaveOptionsPic instance.
        /// </summary>
        public SaveOptionsPic()
        {
            InitializeData();
        }
        private void InitializeData()
        {
            _data.password = String.Empty;
        }
        internal SaveOptionsPicData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets or sets the password used to encrypt the PIC file.
        /// </summary>
        public string Password
        {
            get { return _data.password; }
            set 
            { 
                // A length of 8 or less is stored; a nine-character string goes to ErrorHandler as
                // ErrorInvalidPicPassword and is not stored.
                if(value.Length <= PIC_PASSWORD_SIZE)
                    _data.password = value;
                else
                    ErrorHandler.HandleError(Result.ErrorInvalidPicPassword);
            }
        }
    }
}

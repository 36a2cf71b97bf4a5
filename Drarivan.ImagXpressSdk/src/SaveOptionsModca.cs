/*
 * Holds MODCA save settings, a document name and a multi-page flag, in a SaveOptionsModcaData
 * record that other code reads through the internal Data property. The name starts empty and the
 * flag starts off, and neither setter checks its value.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving MODCA files
    /// </summary>
    public class SaveOptionsModca
    {
        internal SaveOptionsModcaData _data = new SaveOptionsModcaData();

        /// <summary>
        /// Initializes SaveOptionsModca instance.
        /// </summary>
        public SaveOptionsModca()
        {
            InitializeData();
        }
        private void InitializeData()
        {
            _data.documentName = string.Empty;
            _data.multiPage = false;
        }
        internal SaveOptionsModcaData Data
        {
            get { return _data; }
        }
        /// <summary>
        /// Gets or sets the document name used when saving a MODCA image.
        /// </summary>
        public string DocumentName
        {
            get { return _data.documentName; }
            // Stored as given, with no length or character check, so whatever is assigned reaches
            // the record unchanged.
            set { _data.documentName = value; }
        }
        /// <summary>
        /// Gets or sets a Boolean value indicating whether this image will
        /// be saved as a multi-page file.
        /// </summary>
        public bool MultiPage
        {
            get { return _data.multiPage; }
            set { _data.multiPage = value; }
        }
    }
}

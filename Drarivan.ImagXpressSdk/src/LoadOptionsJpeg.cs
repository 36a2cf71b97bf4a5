/*
 * Holds two JPEG load switches, enhanced reconstruction and cosited reconstruction, in a
 * LoadOptionsJpegData record read through the internal Data property. Enhanced starts on and
 * Cosited off. The setters store values without checks, and the two flags are independent, so
 * Cosited can be true while Enhanced is false.
 */
namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for loading JPEG images. 
    /// </summary>
    public class LoadOptionsJpeg
    {
        internal LoadOptionsJpegData _data = new LoadOptionsJpegData();

        /// <summary>
        /// Initializes LoadOptionsJpeg instance.
        /// </summary>
        public LoadOptionsJpeg()
        {
            InitializeData();
        }

        private void InitializeData()
        {
            _data.enhanced = true;
            _data.cosited = false;
        }
        internal LoadOptionsJpegData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets or sets whether to use the JPEG enhanced reconstruction algorithm 
        /// when loading a JPEG image.
        /// </summary>
        public bool Enhanced
        {
            get { return _data.enhanced; }
            set { _data.enhanced = value; }
        }

        /// <summary>
        /// Gets or sets the cosited reconstruction algorithmused when loading a JPEG image.
        /// This setting is only used when the Enhanced property is True.
        /// </summary>
        public bool Cosited
        {
            get { return _data.cosited; }
            // Stored even while Enhanced is false; nothing here links the two flags.
            set { _data.cosited = value; }
        }
    }
}

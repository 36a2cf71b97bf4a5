namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving TIFF images.
    /// </summary>
    public class SaveOptionsTiff
    {
        internal SaveOptionsTiffData _data = new SaveOptionsTiffData();

        /// <summary>
        /// Gets or sets the compression of the TIFF image.
        /// </summary>
        public Compression Compression
        {
            get { return _data.compression; }
            set { _data.compression = value; }
        }
    }
}

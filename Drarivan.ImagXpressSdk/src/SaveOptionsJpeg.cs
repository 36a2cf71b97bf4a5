namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving JPEG images.
    /// </summary>
    public class SaveOptionsJpeg
    {
        internal SaveOptionsJpegData _data = new SaveOptionsJpegData();

        /// <summary>
        /// Gets or sets whether the JPEG image is saved progressive.
        /// </summary>
        public bool Progressive
        {
            get { return _data.progressive; }
            set { _data.progressive = value; }
        }
    }
}

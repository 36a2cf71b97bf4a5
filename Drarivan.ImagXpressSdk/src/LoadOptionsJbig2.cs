/*
 * Holds the JBIG2 load setting that swaps black and white pixels, kept in an internal data object
 * read through Data. The setting starts as false, and the property writes it directly.
 */
namespace Drarivan.ImagXpressSdk
{
    public class LoadOptionsJbig2
    {
        internal LoadOptionsJbig2Data _data = new LoadOptionsJbig2Data();

        public LoadOptionsJbig2()
        {
            InitializeData();
        }

        private void InitializeData()
        {
            _data.swapBlackAndWhite = false;
        }

        internal LoadOptionsJbig2Data Data
        {
            get { return _data; }
        }

        /// <summary>
        /// This property can be used to reverse the white and black pixels of the loaded image.
        /// </summary>
        public bool SwapBlackAndWhite
        {
            get { return _data.swapBlackAndWhite; }
            set { _data.swapBlackAndWhite = value; }
        }
    }
}

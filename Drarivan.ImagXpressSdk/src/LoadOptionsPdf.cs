/*
 * Holds a single PDF load setting, whether to swap black and white, in an internal data object
 * read through Data; it starts as false. The class, its constructor and its property are all
 * marked obsolete, so every use is flagged as deprecated but still works.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    [Obsolete("PDF support is deprecated in ImagXpress, please use PDF Xpress instead for PDF support.")]
    public class LoadOptionsPdf
    {
        internal LoadOptionsPdfData _data = new LoadOptionsPdfData();

        [Obsolete("PDF support is deprecated in ImagXpress, please use PDF Xpress instead for PDF support.")]
        public LoadOptionsPdf()
        {
            InitializeData();
        }

        private void InitializeData()
        {
            _data.swapBlackAndWhite = false;
        }

        internal LoadOptionsPdfData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets/Sets the saved value of the object's SwapBlackAndWhite property.
        /// </summary>
        [Obsolete("PDF support is deprecated in ImagXpress, please use PDF Xpress instead for PDF support.")]
        public bool SwapBlackAndWhite
        {
            get { return _data.swapBlackAndWhite; }
            // Stored directly in the data object with no other effect.
            set { _data.swapBlackAndWhite = value; }
        }
    }
}

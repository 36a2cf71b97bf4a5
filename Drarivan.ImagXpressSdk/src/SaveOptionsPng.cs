/*
 * Holds PNG save settings: interlacing, transparency handling, the transparent color and the row
 * filter. Most values live in a SaveOptionsPngData record that is read internally through Data.
 * The transparent color is kept twice, as a Color for callers and as an OLE integer inside the
 * record, and its setter updates both so they always describe the same color.
 */
using System;
using System.Drawing;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving PNG files.
    /// </summary>
    public class SaveOptionsPng 
    {
        /// <summary>
        /// Caller-facing copy of the transparent color; _data.transparencyColor holds the same
        /// color converted with ColorTranslator.ToOle.
        /// </summary>
        internal Color _transparencyColor;
        internal SaveOptionsPngData _data = new SaveOptionsPngData();

        /// <summary>
        /// Initializes SaveOptionsPng instance.
        /// </summary>
        public SaveOptionsPng()
        {
            InitializeData();
        }
        private void InitializeData()
        {
            _data.interlaced = false;
            _data.transparencyMatch = TransparencyMatch.None;
            // The default color is converted on the next line, so the field and the record agree
            // from construction on.
            _transparencyColor = Color.Turquoise;
            _data.transparencyColor = ColorTranslator.ToOle(_transparencyColor);
            _data.filter = PngFilter.Optimal;
            return;
        }
        internal SaveOptionsPngData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether the PNG image is interlaced.
        /// </summary>
        public bool Interlaced
        {
            get { return _data.interlaced; }
            set { _data.interlaced = value; }
        }

        /// <summary>
        /// Gets or sets how to handle transparency in images passed into the PNG encoder.
        /// Current options are: None or MatchColor.
        /// 
        /// None causes images to be encoded in either gray scale or true color.
        /// MatchColor causes images to be encoded using a RGB color table.
        /// </summary>
        public TransparencyMatch TransparencyMatch
        {
            get { return _data.transparencyMatch; }
            set { _data.transparencyMatch = value; }
        }

        /// <summary>
        /// Gets or sets the color treated as transparent. To transfer between this 
        /// property and the ImagXpress property, you must use the ColorTranslator class 
        /// </summary> 
        public Color TransparencyColor
        {
            get { return _transparencyColor; }
            set 
            { 
                _transparencyColor = value;
                // ToOle packs red into the low byte, then green, then blue; Color.Red becomes 255
                // and Color.Blue becomes 16711680.
                _data.transparencyColor = ColorTranslator.ToOle(_transparencyColor);
            }
        }

        /// <summary>
        /// Gets or sets the filter to use when filtering an image.
        /// </summary>
        public PngFilter Filter
        {
            get { return _data.filter; }
            set
            {
                // Relies on the enum order from None to Paeth; a value outside it, such as an
                // integer cast to PngFilter, throws ArgumentOutOfRangeException and leaves the
                // stored filter as it was.
                if(value < PngFilter.None || value > PngFilter.Paeth)
                    throw new System.ArgumentOutOfRangeException("Filter", "Value must be a valid PngFilter enumeration value.");
                else
                    _data.filter = value;
            }
        }
    }
}

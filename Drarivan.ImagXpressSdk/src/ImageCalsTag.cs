/*
 * Pairs a CALS ID with its data for writing into a JFIF image header, and lets tags be sorted by
 * ID. The constructor enforces an eight-character limit on the ID. ImageCalsCollection is a plain
 * ordered collection of these tags with no behaviour of its own.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    ///<summary>
    /// This class defines objects that contain a CALS ID and CALS Data to be written to JFIF files
    /// as the value to the Image Header APP record.
    ///</summary>
    public class ImageCalsTag : IComparable
    {
        /// <summary>
        /// An ID longer than this many characters makes the constructor throw.
        /// </summary>
        private const short MaxIdLength = 8;

        private string _calsId;
        private string _calsData;

        /// <summary>
        /// The CALS ID of this instance.
        /// </summary>
        public string CalsId
        {
            get { return _calsId; }
            set { _calsId = value; }
        }

        /// <summary>
        /// The CALS Data of this instance.
        /// </summary>
        public string CalsData
        {
            get { return _calsData; }
            set { _calsData = value; }
        }

        /// <summary>
        /// The Constructor for the <see cref="ImageCalsTag"/> class objects. A constructor that allows you to specify the CALS ID and Data.
        /// This version of the constructor allows you to specify the CALS ID to be the APP# ID.
        /// It is then expected that you will record the data in the APP# record.
        ///</summary>
        public ImageCalsTag(string CalsId, string CalsData)
        {
            this._calsId = CalsId;
            this._calsData = CalsData;
            // The fields are assigned before this check, and CalsId must be non-null because its
            // Length is read; e.g. a 9-character ID throws ImageXException with
            // Result.ErrorInvalidOption, while an 8-character ID is accepted.
            if (_calsId.Length > MaxIdLength)
            {
                throw (new ImageXException(Result.ErrorInvalidOption, " CalsId length exceeds the maximum number of characters allowed [ " + MaxIdLength + " ]. " + CalsId));
            }
        }

        /// <summary>
        /// Method inherited from IComparable to allow us to sort ImageCalsTags
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj is ImageCalsTag)
            {
                ImageCalsTag tag = (ImageCalsTag)obj;
                if (obj == null)	
                    return 1;

                if (tag == this)
                    return 0;

                // Ordering depends only on CalsId: tags with equal IDs compare as 0 whether or not
                // their data matches, either here or through the string comparison below.
                if ((tag.CalsId == this._calsId) && (tag.CalsData == this._calsData))
                    return 0;

                // string.CompareTo compares culture-sensitively, so the sort order follows the
                // current culture.
                return _calsId.CompareTo(tag.CalsId);
            }
            else
            {
                // A null argument sorts after this tag, and any other non-tag type throws
                // ArgumentException.
                if (obj == null)
                    return 1;
                    
                throw new ArgumentException("object is not an ImageCalsTag object");
            }
        }
    }

    /// <summary>
    /// Collection of ImageCalsTag items to be written to JFIF files.
    /// If and when multiple items exist with the same CalsId value, only the first one is honored.
    /// </summary>
    public class ImageCalsCollection : System.Collections.ObjectModel.Collection<ImageCalsTag>
    {
    }
}

/*
 * Carries the screen locations of both fingers of a two-finger tap to event handlers. The internal
 * constructor copies the coordinates out of a TouchTwoFingerTapEventInfo record, while the public
 * constructor leaves both points at (0,0), and neither can be changed afterwards.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents type for TouchTwoFingerTap events.
    /// </summary>
    public class TwoFingerTapEventArgs : System.EventArgs
    {
        private System.Drawing.Point _finger1  = new System.Drawing.Point (0,0);
        private System.Drawing.Point _finger2 = new System.Drawing.Point(0, 0);

        /// <summary>
        /// Initializes TwoFingerTapEventArgs instance.
        /// </summary>
        public TwoFingerTapEventArgs()
        {
          //Empty, Default values will suffice.
        }

        /// <summary>
        /// Copies each coordinate into the matching Point: fingerX1 and fingerY1 become the first
        /// finger, fingerX2 and fingerY2 the second.
        /// </summary>
        internal TwoFingerTapEventArgs(TouchTwoFingerTapEventInfo eventInfo)
        {
            _finger1.X = eventInfo.fingerX1;
            _finger1.Y = eventInfo.fingerY1;
            _finger2.X = eventInfo.fingerX2;
            _finger2.Y = eventInfo.fingerY2;
        }
        /// <summary>
        /// Gets the cordinates of the first finger of the two finger tap.
        /// </summary>
        public System.Drawing.Point FirstFingerLocation
        {
            // Point is a struct, so callers receive a copy and cannot alter the stored location.
            get { return _finger1; }
        }
        /// <summary>
        /// Gets the cordinates of the second finger of the two finger tap.
        /// </summary>
        public System.Drawing.Point SecondFingerLocation
        {
            get { return _finger2; }
        }
    }
}

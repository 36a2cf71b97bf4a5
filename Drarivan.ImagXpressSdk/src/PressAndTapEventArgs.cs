/*
 * Carries the location of the pressed finger in a touch press-and-tap gesture. The internal
 * constructor copies it from a TouchPressAndTapEventInfo record, and the public constructor leaves
 * it at (0,0).
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents type for TouchPressAndTap events.
    /// </summary>
    public class PressAndTapEventArgs : System.EventArgs
    {
        private System.Drawing.Point _pressedFingerLocation  = new System.Drawing.Point (0,0);

        /// <summary>
        /// Initializes PressAndTapEventArgs instance.
        /// </summary>
        public PressAndTapEventArgs()
        {
          //Empty, Default values will suffice.
        }

        internal PressAndTapEventArgs(TouchPressAndTapEventInfo eventInfo)
        {
            // fingerX and fingerY become the X and Y of the stored point; no other field of the
            // record is read.
            _pressedFingerLocation.X = eventInfo.fingerX;
            _pressedFingerLocation.Y = eventInfo.fingerY;
        }
     
        /// <summary>
        /// Gets the cordinates of the location of the pressed finger.
        /// </summary>
        public System.Drawing.Point PressedFingerLocation
        {
            get { return _pressedFingerLocation; }
        }

    }
}

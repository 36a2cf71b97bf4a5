/*
 * Carries the finger position of a tablet press-and-hold event to its handlers. The internal
 * constructor copies X and Y from the native event info. The public constructor leaves the
 * location at 0,0.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// When an (<see cref="ImageXView.PressAndHold"/>) event occurs, this object is populated with data
    /// useful for processing the event. 
    /// 
    /// NOTE: This event is relevant in Tablet PCs only and allows you to perform certain tasks with the use of a special kind of pen.
    /// </summary>
    public class PressAndHoldEventArgs : EventArgs
    {
        private Point _heldFingerLocation = new Point(0, 0);

        public PressAndHoldEventArgs()
        {
        }

        internal PressAndHoldEventArgs(TouchPressAndHoldEventInfo eventInfo)
        {
            _heldFingerLocation.X = eventInfo.fingerX;
            _heldFingerLocation.Y = eventInfo.fingerY;
        }

        public Point HeldFingerLocation
        {
            // Point is a struct, so callers get a copy and cannot change the stored location.
            get { return _heldFingerLocation; }
        }
    }
}

/*
 * Carries the result of a finished touch pan: the total movement since the gesture began, copied
 * from a TouchPanEventInfo record. The public constructor leaves that movement at (0,0).
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents type for TouchPan final events.
    /// </summary>
    public class PanGestureOccurredEventArgs : System.EventArgs
    {
        private System.Drawing.Point _totalDelta = new System.Drawing.Point(0, 0);
        
        /// <summary>
        /// Initializes PanGestureOccurredEventArgs instance.
        /// </summary>
        public PanGestureOccurredEventArgs()
        {
          //Empty, Default values will suffice
        }

        internal PanGestureOccurredEventArgs(TouchPanEventInfo eventInfo)
        {
            // Reads only the total-delta fields; the per-step delta and inertia fields of the same
            // record type are read by PanGestureOccurringEventArgs.
            _totalDelta.X = eventInfo.totalDeltaX;
            _totalDelta.Y = eventInfo.totalDeltaY;
        }

        /// <summary>
        /// Gets the number of pixels the finger moved since the gesture began.
        /// Can be positive or negative depending on which way the finger moved.
        /// </summary>
        public System.Drawing.Point TotalDelta
        {
            get { return _totalDelta; }
        }



    }
}

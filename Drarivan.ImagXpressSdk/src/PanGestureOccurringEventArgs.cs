/*
 * Carries one incremental step of a touch pan: the movement since the previous event and the
 * inertia vector. The internal constructor copies both from a TouchPanEventInfo record, and the
 * public one leaves them at (0,0). HasInertia is computed from the inertia vector rather than
 * stored.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents type for TouchPan incremental events.
    /// </summary>
    public class PanGestureOccurringEventArgs : System.EventArgs
    {
        private System.Drawing.Point _delta = new System.Drawing.Point(0, 0);
        private System.Drawing.Point _inertiaVector = new System.Drawing.Point(0,0);
   
        /// <summary>
        /// Initializes PanGestureOccurringEventArgs instance.
        /// </summary>
        public PanGestureOccurringEventArgs()
        {
          //Empty, Default values will suffice
        }

        /// <summary>
        /// Reads only the per-step delta and the inertia fields; the total-delta fields of the same
        /// record type are read by PanGestureOccurredEventArgs.
        /// </summary>
        internal PanGestureOccurringEventArgs(TouchPanEventInfo eventInfo)
        {
            _delta.X = eventInfo.deltaX;
            _delta.Y = eventInfo.deltaY;
            _inertiaVector.X = eventInfo.inertiaVectorX;
            _inertiaVector.Y = eventInfo.inertiaVectorY;
        }

        /// <summary>
        /// Gets the number of pixels the finger moved since the last event.
        /// Can be positive or negative depending on which way the finger moved.
        /// </summary>
        public System.Drawing.Point DeltaSinceLastEventFiring
        {
            get { return _delta; }
        }

        /// <summary>
        /// Gets the cordinates of the inertial vector.
        /// </summary>
        public System.Drawing.Point InertialVector
        {
            // HasInertia compares this vector with Point.Empty, which is (0,0), so (0,5) or (-3,0)
            // counts as inertia and only (0,0) does not.
            get { return _inertiaVector; }
        }

        /// <summary>
        /// Gets a Boolean value indicating whether inertia is  present.
        /// </summary>
        public bool HasInertia
        { get { return _inertiaVector != System.Drawing.Point.Empty;} }
    }
}

/*
 * The event arguments of the view's toolbar, zoom, resize and touch events that the other files do
 * not hold. Each internal constructor copies the fields of the worker's event record.
 */
using System;
using System.Drawing;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Provides data for the ToolbarOpen event.
    /// </summary>
    public class ToolbarOpenEventArgs : EventArgs
    {
        internal ToolbarOpenEventArgs(ToolbarOpenEventInfo eventInfo)
        {
            WindowHandle = eventInfo.windowHandle;
        }

        public IntPtr WindowHandle { get; private set; }
    }

    /// <summary>
    /// Provides data for the ToolbarClose event.
    /// </summary>
    public class ToolbarCloseEventArgs : EventArgs
    {
        internal ToolbarCloseEventArgs(ToolbarCloseEventInfo eventInfo)
        {
            WindowHandle = eventInfo.windowHandle;
        }

        public IntPtr WindowHandle { get; private set; }
    }

    /// <summary>
    /// Provides data for the ZoomFactorChanged event.
    /// </summary>
    public class ZoomFactorChangedEventArgs : EventArgs
    {
        internal ZoomFactorChangedEventArgs(ZoomFactorChangedEventInfo eventInfo)
        {
            NewValue = eventInfo.newValue;
            OldValue = eventInfo.oldValue;
        }

        public double NewValue { get; private set; }

        public double OldValue { get; private set; }
    }

    /// <summary>
    /// Provides data for the Resized event.
    /// </summary>
    public class ResizedEventArgs : EventArgs
    {
        internal ResizedEventArgs(ResizedEventInfo eventInfo)
        {
            NewSize = new Size(eventInfo.newSize.cx, eventInfo.newSize.cy);
        }

        public Size NewSize { get; private set; }
    }

    /// <summary>
    /// Represents type for touch zoom incremental events.
    /// </summary>
    public class ZoomGestureOccurringEventArgs : EventArgs
    {
        internal ZoomGestureOccurringEventArgs(TouchZoomEventInfo eventInfo)
        {
            ZoomCenterPoint = new Point(eventInfo.centerX, eventInfo.centerY);
            ZoomCoefficient = eventInfo.fZoomCoefficient;
        }

        public Point ZoomCenterPoint { get; private set; }

        /// <summary>
        /// The zoom coefficient change since the last event.
        /// </summary>
        public double ZoomCoefficient { get; private set; }
    }

    /// <summary>
    /// Represents type for touch rotation incremental events.
    /// </summary>
    public class RotationGestureOccurringEventArgs : EventArgs
    {
        internal RotationGestureOccurringEventArgs(TouchRotateEventInfo eventInfo)
        {
            RotationCenterPoint = new Point(eventInfo.centerX, eventInfo.centerY);
            DegreesRotated = eventInfo.fAngle;
        }

        public Point RotationCenterPoint { get; private set; }

        public double DegreesRotated { get; private set; }
    }

    /// <summary>
    /// Represents type for touch flick events.
    /// </summary>
    public class FlickEventArgs : EventArgs
    {
        internal FlickEventArgs(TouchFlickEventInfo eventInfo)
        {
            Direction = eventInfo.flickDirection;
            Location = new Point(eventInfo.locationX, eventInfo.locationY);
        }

        public FlickDirection Direction { get; private set; }

        public Point Location { get; private set; }
    }
}

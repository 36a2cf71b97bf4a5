/*
 * Reports a scroll of the image view: which scroll bar moved, the WinForms ScrollEventType, and
 * the viewport position afterwards. The internal constructor stores all three values. The public
 * one leaves the scroll bar at its zero value, ScrollBars.None, the type at First, and the
 * position at (0,0).
 */
using System;
using System.Linq;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for scroll events.
    /// </summary>
    public class ScrollEventArgs : System.EventArgs
    {
        private System.Windows.Forms.ScrollBars _scrollbar;
        private System.Windows.Forms.ScrollEventType _eventType = System.Windows.Forms.ScrollEventType.First;
        /// <summary>
        /// A Point, so one value carries both the horizontal and the vertical viewport position.
        /// </summary>
        private System.Drawing.Point _newValue = new System.Drawing.Point(0,0);
        
        /// <summary>
        /// Initializes ScrollEventArgs instance.
        /// </summary>
        public ScrollEventArgs()
        {
          //Empty, Default values will suffice
        }

        /// <summary>
        /// Stores the three values unchanged; nothing checks that the event type fits the scroll
        /// bar given.
        /// </summary>
        internal ScrollEventArgs(System.Windows.Forms.ScrollBars scrollbar,System.Windows.Forms.ScrollEventType type, System.Drawing.Point newValue)
        {
            _scrollbar = scrollbar;
            _eventType = type ;
            _newValue = newValue;
        }
        /// <summary>
        /// Gets a value indicating whether the event resulted from a horizontal
        /// or vertical scroll bar.
        /// </summary>
        public System.Windows.Forms.ScrollBars ScrollBar
        {
            get { return _scrollbar; }
        }
        
        /// <summary>
        /// Gets the scroll event type.
        /// </summary>
        public System.Windows.Forms.ScrollEventType Type
        {
            get { return _eventType; }
        }
        /// <summary>
        /// Gets the new position of the viewport.
        /// </summary>
        public System.Drawing.Point NewValue
        {
            get { return _newValue; }
        }

    }
}

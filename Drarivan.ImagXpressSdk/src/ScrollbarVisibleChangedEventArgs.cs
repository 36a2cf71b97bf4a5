using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Provides data for the <see cref="ImagXpress.ScrollbarVisibleChanged">ImagXpress.ScrollbarVisibleChanged</see> event.
    /// </summary>
    public class ScrollbarVisibleChangedEventArgs : EventArgs
    {
        private System.Windows.Forms.ScrollBars _scrollbar;
        private bool _visible;
    
        public ScrollbarVisibleChangedEventArgs()
            : base()
        { }

        internal ScrollbarVisibleChangedEventArgs(ScrollbarVisibleChangedEventInfo eventInfo)
        {
            _scrollbar = (System.Windows.Forms.ScrollBars)eventInfo.scrollBar;
            _visible = eventInfo.bVisible;
        }

        /// <summary>
        /// Gets the type of scrollbar that changes in size
        /// </summary>
        public System.Windows.Forms.ScrollBars ScrollBar
        {
            get { return _scrollbar; }
        }

        /// <summary>
        /// Gets the new visibility of the specified scrollbar
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
        }
    }
}

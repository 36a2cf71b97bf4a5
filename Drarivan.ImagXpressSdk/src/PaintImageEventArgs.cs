/*
 * Hands a drawing surface and the view geometry to PaintImage handlers: the Graphics to draw with,
 * the view, logical and update rectangles, and the zoom factor. The internal constructor stores
 * what the view supplies. The public one leaves Graphics null, every rectangle empty and the zoom
 * at 1, and all properties are read-only.
 */
using System;
using System.Drawing;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Provides data for the PaintImage event.
    /// </summary>
    public class PaintImageEventArgs : System.EventArgs
    {
        /// <summary>
        /// Handlers receive this same object; this class neither creates nor disposes it.
        /// </summary>
        private System.Drawing.Graphics _graphics;
		private System.Drawing.Rectangle _viewRectangle = new System.Drawing.Rectangle(0,0,0,0);
		private System.Drawing.Rectangle _logicalRectangle = new System.Drawing.Rectangle(0,0,0,0);
        /// <summary>
        /// An empty rectangle here means a full repaint, so a handler that limits its drawing to
        /// this rectangle should first check IsEmpty.
        /// </summary>
        private System.Drawing.Rectangle _updateRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Starts at 1, so a default instance reports no zoom.
        /// </summary>
        private double _zoomFactor = 1;

        /// <summary>
        /// Initializes PaintImageEventArgs instance.
        /// </summary>
        public PaintImageEventArgs()
        {
            //Empty, Default values will suffice
        }

        /// <summary>
        /// Stores all five values as given; nothing checks that the rectangles agree with each
        /// other or that the zoom is positive.
        /// </summary>
        internal PaintImageEventArgs(System.Drawing.Graphics g, System.Drawing.Rectangle viewRectangle, System.Drawing.Rectangle logicalRectangle, System.Drawing.Rectangle updateRectangle, double zoomFactor )
        {
            _graphics = g;
            _viewRectangle  = viewRectangle;
            _logicalRectangle = logicalRectangle;
            _updateRectangle = updateRectangle;
            _zoomFactor  = zoomFactor;
        }

        /// <summary>
		/// Gets a Graphics object that can be used to paint onto the displayed image.
		/// </summary>
		public System.Drawing.Graphics Graphics
		{
			// Null for instances made with the public constructor, so code that draws must check
			// before using it.
			get{return _graphics;}
		}

		/// <summary>
		/// Gets a rectangle representing the current viewport rectangle or clipping region.
        /// This rectangle is expressed in device units of the view control.
		/// </summary>
		public System.Drawing.Rectangle ViewRectangle
		{
			get{return _viewRectangle;}
		}

		/// <summary>
		/// Gets a rectangle representing the current logical rectangle of the image.
        /// For a nonzoomed, nonpanned image, this rectangle matches the size of the loaded 
        /// image.
		/// </summary>
		public System.Drawing.Rectangle LogicalRectangle
		{
			get{return _logicalRectangle;}
		}

        /// <summary>
        /// Gets rectangle representing the invalidated region.
        /// For a full repaint, this rectangle is empty.
        /// </summary>
        public System.Drawing.Rectangle UpdateRectangle
        {
            get { return _updateRectangle; }
        }

        /// <summary>
        /// Gets the current zoom factor.
        /// A value of 1.0 represents no zooming.
        /// 2.0 represents a zoom of 200%, and so forth.
        /// </summary>
        public double ZoomFactor
        {
            get { return _zoomFactor; }
        }
	}
}

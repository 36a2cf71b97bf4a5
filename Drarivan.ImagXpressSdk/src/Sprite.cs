/*
 * Drives a sprite overlay on a native image view through worker calls keyed by the view handle
 * given at construction. A sprite is built either from the view's current sprite settings or from
 * a GraphicsPath. In the path case, the flattened outline is sent point by point to define a
 * region before the sprite is created. The sprite can then be moved, pasted into the image, or
 * deleted with an error check.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drarivan.ImagXpressSdk
{
    #region Sprite

    /// <summary>
    /// Allows superimposing a non-rectangular image onto the background image of
    /// an ImageXView.
    /// </summary>
    public class Sprite
    {

        /// <summary>
        /// Holds a private copy of the last path passed to Create, kept after the sprite is made.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath _region;
        private IntPtr _viewPointer = System.IntPtr.Zero;

        internal Sprite(IntPtr viewPointer)
        {
            _viewPointer = viewPointer;
        }

        /// <summary>
        /// Creates a sprite from the current sprite rectangle and sprite alpha settings.
        /// </summary>
        public bool Create()
        {
            WorkerImports.PS_RgnCreateSprite(_viewPointer);
            // Returns true without reading any native result.
            return true;
        }

        /// <summary>
        /// Creates a non-rectangular sprite by associating a Graphics Path with the sprite.
        /// </summary>
        public bool Create(System.Drawing.Drawing2D.GraphicsPath path)
        {
            bool created = false;

            // A null path returns false and skips the native sprite call entirely.
            created = CreateRegion(path);

            if (created)
                WorkerImports.PS_RgnCreateSprite(_viewPointer);
            
            return created;
        }


        private bool CreateRegion(System.Drawing.Drawing2D.GraphicsPath path)
        {
            bool created = false;
            if (path != null)
            {
                if (_region != null)
                    _region.Dispose();
                // Copying the points and types means CloseFigure and Flatten below leave the
                // caller's path unchanged.
                _region = new System.Drawing.Drawing2D.GraphicsPath(
                    path.PathPoints, path.PathTypes);

                _region.CloseFigure();
                // Flatten turns curves into line segments, so only straight-edge points are sent
                // to the region.
                _region.Flatten();
                Point Pt = new Point();
                foreach (PointF Pf in _region.PathPoints)
                {
                    // The casts truncate toward zero, e.g. 10.7 becomes 10 and -0.5 becomes 0.
                    Pt.X = (int)Pf.X;
                    Pt.Y = (int)Pf.Y;
                    WorkerImports.PS_RgnAddPoint(_viewPointer, Pt.X, Pt.Y);
                }
                // The region is completed only after all points are added, and before Create calls
                // PS_RgnCreateSprite.
                WorkerImports.PS_RgnCreate(_viewPointer);
                created = true;
            }
            return created;
        }

        /// <summary>
        /// Removes the sprite.  Returns true if no errors occur.
        /// </summary>
        public bool Delete()
        {
            bool deleted = true;
            Result x = Result.Ok;

            WorkerImports.PS_RgnDeleteSprite(_viewPointer);
            // Reads the view's error code after the delete; any value other than Result.Ok makes
            // Delete return false.
            x = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
            if (x != Result.Ok)
            {
                deleted = false;
            }
            return deleted;
        }

        /// <summary>
        /// Moves the location of the sprite.
        /// </summary>
        public void Move(Point point)
        {
            WorkerImports.PS_RgnMoveSprite(_viewPointer, point.X, point.Y);
        }


        /// <summary>
        /// Merges the Sprite with the loaded image at the specified location.
        /// </summary>
        public void Paste(Point point)
        {
            WorkerImports.PS_RgnPasteSprite(_viewPointer, point.X, point.Y);
        }

    }
    #endregion
}

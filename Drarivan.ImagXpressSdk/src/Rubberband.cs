using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// The rubberband (selection rectangle) of a view.
    /// </summary>
    public class Rubberband
    {
        private ImagXpress _workspace;
        private IntPtr _viewPointer;

        internal Rubberband(ImagXpress workspace, IntPtr viewPointer)
        {
            _workspace = workspace;
            _viewPointer = viewPointer;
        }

        /// <summary>
        /// Gets or sets whether the rubberband is on; printing a view then prints only the rubberband.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// The bits per pixel of the view's image, kept current by the view.
        /// </summary>
        internal int ImageBpp { get; set; }
    }
}

using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// The touch settings of a view.
    /// </summary>
    public class Touch
    {
        private IntPtr _viewPointer;

        internal Touch(IntPtr viewPointer)
        {
            _viewPointer = viewPointer;
        }

        /// <summary>
        /// Gets or sets whether a press-and-tap opens the view's context menu.
        /// </summary>
        public bool ImageContextMenuEnabled { get; set; }
    }
}

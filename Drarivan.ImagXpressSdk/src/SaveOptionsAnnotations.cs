using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving the annotations of a view together with its image.
    /// </summary>
    public class SaveOptionsAnnotations
    {
        internal SaveOptionsAnnotationsData _data = new SaveOptionsAnnotationsData();
        private ImageXView _view;

        /// <summary>
        /// Gets or sets the view whose annotations are saved; the worker gets its view pointer.
        /// </summary>
        public ImageXView View
        {
            get { return _view; }
            set
            {
                _view = value;
                _data.viewPointer = value == null ? IntPtr.Zero : value.ViewPointer;
            }
        }
    }
}

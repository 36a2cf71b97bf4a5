/*
 * Collects every setting for one load: a data record for the general fields and one option object
 * per image format plus one for internet options. All sub-objects are created with the instance and
 * exposed through get-only properties, so callers change them in place. Update refreshes the
 * internet options before a load.
 */
namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents the options to use to load an image.
    /// </summary>
    public class LoadOptions
    {
        internal LoadOptionsData _data = new LoadOptionsData();
        private InternetOptions _internetOptions = new InternetOptions();
        private LoadOptionsCad _loadOptionsCad = new LoadOptionsCad();
        private LoadOptionsCameraRaw _loadOptionsCameraRaw = new LoadOptionsCameraRaw();
        private LoadOptionsJbig2 _loadOptionsJbig2 = new LoadOptionsJbig2();
        private LoadOptionsJpeg _loadOptionsJpeg = new LoadOptionsJpeg();
        private LoadOptionsJpegXR _loadOptionsJpegXR = new LoadOptionsJpegXR();
        private LoadOptionsMetafile _loadOptionsMetafile = new LoadOptionsMetafile();
        private LoadOptionsPdf _loadOptionsPdf = new LoadOptionsPdf();
        private LoadOptionsPic _loadOptionsPic = new LoadOptionsPic();
        private LoadOptionsRaw _loadOptionsRaw = new LoadOptionsRaw();
        private LoadOptionsTiff _loadOptionsTiff = new LoadOptionsTiff();

        public InternetOptions Internet
        {
            get { return _internetOptions; }
        }

        public LoadOptionsCad Cad
        {
            get { return _loadOptionsCad; }
        }

        public LoadOptionsCameraRaw CameraRaw
        {
            get { return _loadOptionsCameraRaw; }
        }

        public LoadOptionsJbig2 Jbig2
        {
            get { return _loadOptionsJbig2; }
        }

        public LoadOptionsJpeg Jpeg
        {
            get { return _loadOptionsJpeg; }
        }

        public LoadOptionsJpegXR JpegXR
        {
            get { return _loadOptionsJpegXR; }
        }

        public LoadOptionsMetafile Metafile
        {
            get { return _loadOptionsMetafile; }
        }

        public LoadOptionsPdf Pdf
        {
            get { return _loadOptionsPdf; }
        }

        public LoadOptionsPic Pic
        {
            get { return _loadOptionsPic; }
        }

        public LoadOptionsRaw Raw
        {
            get { return _loadOptionsRaw; }
        }

        public LoadOptionsTiff Tiff
        {
            get { return _loadOptionsTiff; }
        }

        internal void Update()
        {
            _internetOptions.Update();
        }

        /// <summary>
        /// No rule spans the load option objects; each of their setters checks its own value.
        /// </summary>
        internal void Validate()
        {
        }
    }
}

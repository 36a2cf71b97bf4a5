/*
 * Holds JPEG 2000 save settings in an internal data object that the SDK reads through Data. Each
 * public property reads or writes one field of that object directly, with no validation. The
 * constructor fills in the defaults: default progression order, lossy encoding, zero compress
 * size, zero PSNR, a 0 by 0 tile size, and grayscale and favor speed both off.
 */
using System;
using System.Drawing;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Options to use when saving Jpeg 2000 files.
    /// </summary>
    public class SaveOptionsJp2
    {
        /// <summary>
        /// Created with the instance and never replaced, so Data always returns the same object the
        /// properties write to.
        /// </summary>
        internal SaveOptionsJp2Data _data = new SaveOptionsJp2Data();

        /// <summary>
        /// Creates instance of SaveOptionsJp2 class.
        /// </summary>
        public SaveOptionsJp2()
        {
            InitializeData();
        }

        private void InitializeData()
        {
            _data.order = ProgressionOrder.Default;
            _data.type = Jp2Type.Lossy;
            _data.compressSize = 0;
            _data.psnr = 0;
            _data.tileSize = new Size(0, 0);
            _data.grayscale = false;
            _data.favorSpeed = false;
        }

        internal SaveOptionsJp2Data Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Setting to the progression order.
        /// Default setting: ProgressionOrder.Default.
        /// </summary>
        public ProgressionOrder Order
        {
            get { return _data.order; }
            set { _data.order = value; }
        }

        /// <summary>
        /// Setting to lossy/lossless encoding.
        /// Default Value: Jp2Type.Lossy.
        /// </summary>
        public Jp2Type Type
        {
            get { return _data.type; }
            set { _data.type = value; }
        }

        /// <summary>
        /// Setting to the compress size.
        /// Default value: 0.
        /// </summary>
        public int CompressSize
        {
            // Any integer, including negatives, is stored as given; no range check happens here.
            get { return _data.compressSize; }
            set { _data.compressSize = value; }
        }

        /// <summary>
        /// Setting to PeakSignalToNoiseRatio.
        /// Default Value: 0.00.
        /// </summary>
        public double PeakSignalToNoiseRatio
        {
            get { return _data.psnr; }
            set { _data.psnr = value; }
        }

        /// <summary>
        /// Setting to the tileSize.
        /// Default value: 0,0.
        /// </summary>
        public System.Drawing.Size TileSize
        {
            get { return _data.tileSize; }
            set { _data.tileSize = value; }
        }

        /// <summary>
        /// Setting to create gray scale images.
        /// Default value: false.
        /// </summary>
        public bool Grayscale
        {
            get { return _data.grayscale; }
            set { _data.grayscale = value; }
        }

        /// <summary>
        /// Setting to favor speed when compressing.
        /// Default value: false.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool FavorSpeed
        {
            get { return _data.favorSpeed; }
            set { _data.favorSpeed = value; }
        }
    }
}

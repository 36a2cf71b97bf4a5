using System;
using System.Drawing;
using System.Globalization;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Resolution is the "size" of an image stored in a pair of floating point scalar values [images can be any
    /// resolution from fractions of a pixel up to the size of the universe (don't laugh, I've seen it
    /// in hardware)].  Image resolutions can be expressed in the same unit systems as Bitmap, Image.
    /// </summary>
    public class Resolution
    {
        /// <summary>
        /// Holds the maximum Precision that images can store.
        /// </summary>
        public const int MaximumPrecision =  7;

        /// <summary>
        /// Holds the minimum Precision that images can store.
        /// </summary>
        public const int MinimumPrecision =  0;

        /// <summary>
        /// The default Precision that images store.
        /// </summary>
        public const int DefaultPrecision =  1;

        bool _userSetUnits = false;

        IntPtr _image = IntPtr.Zero;
        
        /// <summary>
        /// <see cref="ResolutionData">ResolutionData</see> that is used to initialize this object
        /// </summary>
        internal ResolutionData _data = new ResolutionData();

        /// <summary>
        /// Initializes a new instance of the Resolution class.
        /// </summary>
        public Resolution()
        {
            InitializeData();
            this._precision = Resolution.DefaultPrecision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class.
        /// </summary>
        internal Resolution(IntPtr image)
        {
            InitializeData();
            this.Attach(image);
            this._precision = Resolution.DefaultPrecision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class.
        /// </summary>
        /// <param name="data">Created with GetData functions of ImageX.FileInfo class</param>
        internal Resolution(ResolutionData data)
        {
            InitializeData();
            this._data = data;
            this._precision = Resolution.DefaultPrecision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class, with the supplied dimensions and units.
        /// </summary>
        /// <param name="dimensions">Dimensions for setting resolution</param>
        /// <param name="units">Units as described in the GraphicsUnits enumeration</param>
        public Resolution(SizeF dimensions, GraphicsUnit units)
        {
            InitializeData();
            _data.dimensions = dimensions;
            _data.units = units;
            this._precision = Resolution.DefaultPrecision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class, with the supplied dimensions and units.
        /// </summary>
        /// <param name="width">Width for setting resolution</param>
        /// <param name="height">Height for setting resolution</param>
        /// <param name="units">Units as described in the GraphicsUnits enumeration</param>
        public Resolution(float width, float height, GraphicsUnit units)
        {
            InitializeData();
            _data.dimensions = new SizeF(width, height);
            _data.units = units;
            this._precision = Resolution.DefaultPrecision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class, with the supplied dimensions and units.
        /// </summary>
        /// <param name="dimensions">Dimensions for setting resolution</param>
        /// <param name="units">Units for setting resolution</param>
        /// <param name="precision">Precision as to how many decimal points the Image is stored.  The default is 1.</param>
        public Resolution(SizeF dimensions, GraphicsUnit units, int precision)
        {
            if (precision < Resolution.MinimumPrecision || precision > Resolution.MaximumPrecision) {
                throw new ArgumentOutOfRangeException("precision", String.Format(CultureInfo.CurrentUICulture, "Value supplied: {0} was not between Resolution.MinimumPrecision(0) and Resolution.MaximumPrecision(7)", precision));
            }
            InitializeData();
            _data.dimensions = dimensions;
            _data.units =units;
            this._precision = precision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class, with the supplied dimensions and units.
        /// </summary>
        /// <param name="width">Width to use to set resolution</param>
        /// <param name="height">Height to use to set resolution</param>
        /// <param name="units">Units to scale the dimensions of the image/print</param>
        /// <param name="precision">Precision as to how many decimal points the Image is stored.  The default is 1.</param>
        public Resolution(float width, float height, GraphicsUnit units, int precision)
        {
            if (precision < Resolution.MinimumPrecision || precision > Resolution.MaximumPrecision) {
                throw new ArgumentOutOfRangeException("precision", String.Format(CultureInfo.CurrentUICulture, "Value supplied: {0} was not between Resolution.MinimumPrecision(0) and Resolution.MaximumPrecision(7)", precision));
            }
            InitializeData();
            _data.dimensions = new SizeF(width, height);
            _data.units = units;
            this._precision = precision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class, with the same characteristics as the sourceResolution.
        /// </summary>
        /// <param name="sourceResolution">Other resolution to copy the new instance's settings from</param>
        public Resolution(Resolution sourceResolution)
        {
            InitializeData();
            sourceResolution.GetData();
            _data.dimensions = sourceResolution._data.dimensions;
            _data.units = sourceResolution._data.units;
            this._precision = sourceResolution._precision;
        }

        /// <summary>
        /// Initializes a new instance of the Resolution class, with the same characteristics as the sourceResolution, except for precision which is set explicitly
        /// </summary>
        /// <param name="sourceResolution">Other resolution to use as the prototype for this one</param>
        /// <param name="precision">Precision as to how many decimal points the Image is stored.  The default is 1.</param>
        public Resolution(Resolution sourceResolution, int precision )
        {
            if (precision < Resolution.MinimumPrecision || precision > Resolution.MaximumPrecision) {
                throw new ArgumentOutOfRangeException("precision", String.Format(CultureInfo.CurrentUICulture, "Value supplied: {0} was not between Resolution.MinimumPrecision(0) and Resolution.MaximumPrecision(7)", precision));
            }
            InitializeData();
            sourceResolution.GetData();
            _data.dimensions = sourceResolution._data.dimensions;
            _data.units = sourceResolution._data.units;
            this._precision = precision;
        }

        /// <summary>
        /// Initialize the data structure
        /// </summary>
        private void InitializeData()
        {
            //	there's no default contructor so we need to
            //	initialize the structures
            _data.units = GraphicsUnit.Inch;
            _data.dimensions = new SizeF(0,0);
        }

        /// <summary>
        /// <see cref="ResolutionData">ResolutionData</see> that is used to initialize this object
        /// </summary>
        internal ResolutionData Data
        {
            get { return _data; }
        }
    
        /// <summary>
        /// Represents the size of a rectangle using a 2D Size structure.
        /// </summary>
        /// <seealso cref="System.Drawing.Size"/>
        public SizeF Dimensions
        {
            get
            {
                SizeF dimensions = SizeF.Empty;
                GetData();
                if (Precision != 7) {
                    dimensions = new SizeF((float)Math.Round(_data.dimensions.Width, _precision), (float)Math.Round(_data.dimensions.Height, _precision));
                } else {
                    dimensions = _data.dimensions;
                }
                return dimensions;
            }

            set
            {
                _data.dimensions = value;
                SetData();
            }
        }

        /// <summary>
        /// Units to go with this resolution.
        /// </summary>
        public GraphicsUnit Units
        {
            get
            {
                GetData();
                return _data.units;
            }

            set
            {
                GetData();
                _userSetUnits = true;
                Convert(value);
                _data.units = value;
                SetData();
            }
        }

        private int _precision = Resolution.DefaultPrecision;
        /// <summary>
        /// Precision is how many decimal points are stored in the Image.
        /// </summary>
        public int Precision
        {
            get
            {
                return _precision;
            }

            set
            {
                if (value < Resolution.MinimumPrecision || value > Resolution.MaximumPrecision) {
                    throw new ArgumentOutOfRangeException("Precision", String.Format(CultureInfo.CurrentUICulture, "Value supplied: {0} was not between Resolution.MinimumPrecision(0) and Resolution.MaximumPrecision(7)", value));
                }
                _precision = value;
            }
        }

        /// <summary>
        /// attach ImageX data object
        /// </summary>
        internal void Attach(IntPtr image)
        {
            _image = image;
            GetData();
        }

                /// <summary>
        /// detach ImageX data object
        /// </summary>
        internal void Detach()
        {
            _image = IntPtr.Zero;
        }
        
        /// <summary>
        /// determine if attached or not
        /// </summary>
        internal bool IsAttached
        {
            get { return !_image.Equals(IntPtr.Zero);}
        }


        /// <summary>
        /// Converts the current resolution from the old units to the new ones if
        /// the old and new differ.
        /// </summary>
        /// <param name="newUnits">Units to conver the resolution to</param>
        private void Convert(GraphicsUnit newUnits)
        {
          if (newUnits != _data.units)
          {
            double xscale = 1.0;
            double yscale = 1.0;

            if (newUnits != GraphicsUnit.Pixel && newUnits != GraphicsUnit.World)
            {
              switch(_data.units)
              {
              case GraphicsUnit.Millimeter:
                  xscale = 25.4;
                  break;

              case GraphicsUnit.Display:
                  xscale = 75;
                  break;

              case GraphicsUnit.Document:
                  xscale = 300;
                  break;

              case GraphicsUnit.Point:
                  xscale = 72;
                  break;

              // no need to scale the values for world
              // on pixel is expected
              default:
                  xscale = 1;
                  break;
              }

              switch (newUnits)
              {
              case GraphicsUnit.Millimeter:
                  yscale = 0.0393700787;
                  break;

              case GraphicsUnit.Display:
                  yscale = 1.0 / 75;
                  break;

              case GraphicsUnit.Document:
                  yscale = 1.0 / 300;
                  break;

              case GraphicsUnit.Point:
                  yscale = 1.0 / 72;
                  break;

              // no need to scale the values for world
              // on pixel is expected
              default:
                  yscale = 1;
                  break;
              }

              if (xscale != 1.0 || yscale != 1.0)
              {
                  _data.dimensions.Width = (float)(_data.dimensions.Width * xscale * yscale);
                  _data.dimensions.Height = (float)(_data.dimensions.Height * xscale * yscale);
              }
            }

            _data.units = newUnits;
          }
        }

        /// <summary>
        /// Sets resolution data to the ImageX object.
        /// </summary>
        private void SetData()
        {
            // only use the managed image pointer if worker is loaded and this class is attached
            if (IsAttached && WorkerImports.IsWorkerDllLoaded())
            {
                Resolution newRes = new Resolution(_data.dimensions, _data.units);
                WorkerImports.IX_SetResolution(_image, ref newRes._data);
            }
        }

        /// <summary>
        /// Gets resolution data from the ImageX object.
        /// </summary>
        private void GetData()
        {
            // only use the managed image pointer if worker is loaded and this class is attached
            if (IsAttached && WorkerImports.IsWorkerDllLoaded())
            {
                Resolution res = new Resolution();
                WorkerImports.IX_GetResolution(_image, out res._data);

                if (_userSetUnits)
                    res.Convert(_data.units);

                _data.dimensions = res._data.dimensions;
                _data.units = res._data.units;
            }
        }
    }
}

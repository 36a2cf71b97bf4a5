namespace Drarivan.ImagXpressSdk
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Reflection;
    using Drarivan.Common.Net;

    /// <summary>
    /// Represents the ImagXpress component that provides an instance of the ImagXpress.NET assembly.
    /// </summary>
    /// <example>
    /// <code lang="CS">
    /// using System;
    /// using System.Drawing.Imaging;
    /// using System.Drawing;
    /// using System.Threading;
    ///
    /// namespace WinFormsExample
    /// {
    ///		public partial class ExampleForm : Form
    ///		{
    ///			public ExampleForm ()
    ///			{
    ///				try 
    ///				{
    ///					InProgressImage = Image.FromFile(@"../../../Sample_Images/24_bit_image_01.bmp");
    ///				}
    ///				catch (System.IO.FileNotFoundException)
    ///				{
    ///					string message = "Make sure the file 24_bit_image_01.bmp is in the same folder as the ImagXpress .NET DLLs";
    ///					MessageBox.Show(message, this.Text, MessageBoxButtons.OK);
    ///					throw;
    ///				}
    ///			}
    ///
    ///			// EnterButton_Click is the function associated with the 
    ///			// Enter button in this example. It is used to execute the
    ///			// code that would not normally run within your program.
    ///			private void EnterButton_Click (object sender, System.EventArgs e)
    ///			{
    ///				PictureBox1.Image = InProgressImage;
    ///			}
    ///
    ///		}  // end partial class ExampleForm
    /// }  // end namespace WinFormsExample
    /// </code>
    /// </example>
    [ComVisible(true), ToolboxBitmap(typeof(ImagXpress), "ImagXpress.ico")]
    public class ImagXpress : System.ComponentModel.Component
	{

		#region Event Handler Declarations
        /// <summary>
        /// This delegate is used to reference event handlers for the ImageStatus event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The parameters that are provided for this event.</param>
		public delegate void ImageStatusEventHandler(object sender, ImageStatusEventArgs e);

        /// <summary>
        /// This delegate is used to reference event handlers for the Progress event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The parameters that are provided for this event.</param>
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

		#endregion

		#region Unmanaged Code


        internal WorkerImports.DesignRunProc _designRun;

		#endregion

		private static Object dllProtector = new object();
		private Licensing _licensing;
		private bool _disposed;
        private List<IDisposable> _picObjectsList;
		private ProgressEventHandler progressEventHandlerDelegate;
		private ImageStatusEventHandler imageStatusEventHandlerDelegate;
        private IntPtr UNUSED_PARAM = IntPtr.Zero;
		private IntPtr _worker = IntPtr.Zero;

        /// <summary>
        /// Constructs a new <see cref="ImagXpressSdk.ImagXpress" /> object using the
        /// <see cref="ImagXpressSdk.ImagXpress" /> default constructor.
        /// </summary>
        public ImagXpress()
		{
			Initialize(null);

		}

        /// <summary>
        /// Constructs a new <see cref="ImagXpressSdk.ImagXpress" /> object passing in a 
        /// <see cref="System.ComponentModel.IContainer">Container</see> the application
        /// created.
        /// </summary>
        /// <param name="container">The <see cref="System.ComponentModel.IContainer">Container</see> object
        /// to hold the <see cref="ImagXpressSdk.ImagXpress" /> object.</param>
        public ImagXpress(IContainer container)
		{
			Initialize(container);
		}

		private void Initialize(IContainer container)
		{
			lock (dllProtector)
			{
				new WorkerImports();
				WorkerImports.LoadWorkerDllFromResource();
				_designRun = new WorkerImports.DesignRunProc(OnDesignRun);
				WorkerImports.IX_WrkrInit (out _worker, "Drarivan.ImagXpress13.Net.dll", IxControlType.DotNet, _designRun, UNUSED_PARAM);
				if (container != null)
				{
					container.Add(this);
				}
				_licensing = new Licensing(_worker);
			}


		}
   

        /// <summary>
        /// Add an object to the list of items to be disposed when the control is Disposed.
        /// </summary>
        internal void Add(System.IDisposable picObject)
        {
            if (_picObjectsList == null)
            {
                _picObjectsList = new List<IDisposable>();
            }
            if (picObject != null)
            {
                _picObjectsList.Add(picObject);
            }
        }

        /// <summary>
        /// Remove an object from the list of items to be disposed when the control is Disposed.
        /// </summary>
        /// <param name="picObject"></param>
        internal void Remove(System.IDisposable picObject)
        {
            if (_picObjectsList != null && picObject != null)
            {
                _picObjectsList.Remove(picObject);
            }
        }

		/// <summary>
        /// Destructs the <see cref="ImagXpressSdk.ImagXpress" /> object.
        /// </summary>
        ~ImagXpress()
		{
			Dispose(false);
		}

        /// <summary>
        /// Releases the ImagXpress component and managed resources associated
        /// with it.
        /// </summary>
        /// <param name="disposing">Release managed resources</param>
        protected override void Dispose(bool disposing)
		{
			lock (dllProtector)
			{
				if (!_disposed)
				{
					try
					{
                        if (disposing && _picObjectsList != null)
                        {
                            while (_picObjectsList.Count > 0)
                            {
                                IDisposable picObject = _picObjectsList[_picObjectsList.Count - 1];
                                picObject.Dispose();
                                _picObjectsList.Remove(picObject);
                            }
                        }

                        if (disposing)
                        {
                            EventHelper.RemoveAllEventHandlers(this);
                        }
                        ReleaseUnmanagedResources();
					}
					finally
					{
						base.Dispose(disposing);
						_disposed = true;
					}
				}
			}

		}

		private void ReleaseUnmanagedResources()
		{
			if (WorkerImports.IsWorkerDllLoaded())
			{
				if (IsAttached)
				{
					WorkerImports.IX_WrkrDelete ();
					WorkerImports.IX_FreeWorkspace(_worker);
				}
				_worker = IntPtr.Zero;
			}
			WorkerImports.UnloadWorkerDll();
		}

		internal Boolean IsAttached
		{
			get { return (_worker != IntPtr.Zero); }
		}

        /// <summary>
        /// Displays the about box for the ImagXpress.NET assembly.
        /// </summary>
        public void AboutBox ()
		{
            using (AboutBox about = new AboutBox())
            {
                about.ShowDialog();
            }
		}

		internal bool OnDesignRun(int dwID)
		{
             if (DesignMode)
                return true;
            return false;
		}

        #region Public Properties

        /// <summary>
        /// Specifies the licensing information for the instance of the
        /// <see cref="ImagXpressSdk.ImagXpress" /> object.
        /// </summary>
        [Browsable(false)]
        public Licensing Licensing
		{
			get { return _licensing; }
		}

		internal IntPtr Worker
		{
			get
			{
                if (_worker == IntPtr.Zero)
                {
                    throw new ImagXpressException("An instance of the ImagXpress class must be initialized before you perform this operation.");
                }
                return _worker; 
			}
		}
        /// <summary>
        /// Get the version of the ImagXpress.NET assembly.
        /// </summary>
        [Browsable(false)]
        public string Version
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName();
                return assemblyName.Version.ToString();
            }
        }
        /// <summary>
        /// Enables or disables the debug logging capability in the ImagXpress.NET assembly.
        /// Make sure to specify a debug log file using the <see cref="ImagXpress.DebugLogFile" /> property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Debug
		{
			get
			{
				bool debug = false;

				if (IsAttached)
				{
					Result result = Result.Ok;
					if ((result = WorkerImports.IX_GetDebug(_worker, out debug)) != Result.Ok)
					{
						ErrorHandler.HandleError(this, result);
					}
				}
				GC.KeepAlive(this);
				return debug;
				
			}

			set
			{
				if (IsAttached)
				{
					Result result = Result.Ok;
					if ((result = WorkerImports.IX_SetDebug(_worker, value)) != Result.Ok)
					{
						ErrorHandler.HandleError(this, result);
					}
				}
				GC.KeepAlive(this);
			}
		}

        /// <summary>
        /// Specifies the file that ImagXpress.NET uses for debug logging purposes.
        /// </summary>
        /// <remarks>
        /// Please make sure the path and the log file name do not contain accented or nonstandard characters.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string DebugLogFile
		{
			get
			{
				Result result = Result.Ok;
				IntPtr   debugLogFilePtr = IntPtr.Zero;
                string debugLogFile = String.Empty;


				if (IsAttached)
				{

					if ((result = WorkerImports.IX_GetDebugLogFile(_worker, out debugLogFilePtr)) != Result.Ok)
					{
						ErrorHandler.HandleError(this, result);

					}
					debugLogFile = Marshal.PtrToStringUni(debugLogFilePtr);

				}
				GC.KeepAlive(this);
				return debugLogFile;
			}

			set
			{
				if (IsAttached)
				{
					Result result = Result.Ok;
					if ((result = WorkerImports.IX_SetDebugLogFile(_worker, value)) != Result.Ok)
					{
						ErrorHandler.HandleError(this, result);
					}
				}
				GC.KeepAlive(this);
			}
		}

        /// <summary>
        /// Specifies the error level of the current debug session.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DebugErrorLevel DebugErrorLevel
		{
			get
			{
				Result result = Result.Ok;
				DebugErrorLevel debugErrorLevel = DebugErrorLevel.Production;

				if (IsAttached)
				{
					if ((result = WorkerImports.IX_GetErrorLevel(_worker, out debugErrorLevel)) != Result.Ok)
					{
						ErrorHandler.HandleError(this, result);
					}
				}
				GC.KeepAlive(this);
				return debugErrorLevel;

			}

			set
			{
                switch (value)
                {
                    case DebugErrorLevel.Production:
                    case DebugErrorLevel.Development:
                    case DebugErrorLevel.Detailed:
                        if (IsAttached)
						{
							Result result = Result.Ok;
							if ((result = WorkerImports.IX_SetErrorLevel(_worker, value)) != Result.Ok)
							{
								ErrorHandler.HandleError(this, result);
							}
						}
						GC.KeepAlive(this);
                        break;
                    default:
                        throw new InvalidEnumArgumentException("DebugErrorLevel", (int)value, typeof(DebugErrorLevel));

                }

            }
		}


        /// <summary>
        /// Specifies how often you want ProgressEvents to fire. You can specify a value from
        /// 1 to 100.
        /// </summary>
        [Description("Gets or sets how often the progress event will fire.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(10)]
		public int ProgressPercent
		{
			get
			{
				int progress = 10;
				WorkerImports.IX_GetProgressPercent(_worker, out progress);
				return progress;

			}

			set
			{
				if (value < 1 || value > 100)
				{
					string message = string.Format(CultureInfo.CurrentUICulture, "Invalid percent: {0}, range is 1 to 100", value);
					ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption, message, aex);
				}
				WorkerImports.IX_SetProgressPercent(_worker, value);
			}
		}
        #endregion

        #region Events
        /// <summary>
        /// Occurs during a compression or decompression operation. The event fires as many times as specified
        /// in the <see cref="ImagXpressSdk.ImagXpress.ProgressPercent" /> property.
        /// </summary>
        public event ProgressEventHandler ProgressEvent
		{
			add
			{
				progressEventHandlerDelegate += value;
				bool enable = (progressEventHandlerDelegate != null);
				WorkerImports.IX_SetProgressEnabled(_worker, enable);
			}
			remove
			{
				progressEventHandlerDelegate -= value;
				bool enable = (progressEventHandlerDelegate != null);
				WorkerImports.IX_SetProgressEnabled(_worker, enable);
			}
		}

        /// <summary>
        /// Method to call ProgressEventHandler.
        /// </summary>
        internal void FireProgressEvent(ImageX image, Drarivan.ImagXpressSdk.ProgressEventInfo progressEventInfo)
        {
            if (progressEventHandlerDelegate != null)
			{
				ProgressEventArgs progressArgs = new ProgressEventArgs(image, progressEventInfo);
				progressEventHandlerDelegate(this, progressArgs);
			}
        }

        /// <summary>
        /// Occurs during loading, displaying and saving of an image using the <see cref="ImagXpressSdk.PictureBoxDisplay" /> class.
        /// </summary>
        public event ImageStatusEventHandler ImageStatusEvent
		{
			add
			{
				imageStatusEventHandlerDelegate += value;
				bool enable = (imageStatusEventHandlerDelegate != null);
				WorkerImports.IX_SetImageStatusEnabled(_worker, enable);

			}
			remove
			{
				imageStatusEventHandlerDelegate -= value;
				bool enable = (imageStatusEventHandlerDelegate != null);
				WorkerImports.IX_SetImageStatusEnabled(_worker, enable);
			}
		}

        /// <summary>
        /// Method to call ImageStatusEventHandler
        /// </summary>
        internal void FireImageStatusEvent(ImageX image, Drarivan.ImagXpressSdk.ImageStatusEventInfo imageStatusEventInfo)
        {
            if (imageStatusEventHandlerDelegate != null)
			{
				ImageStatusEventArgs imageStatusArgs = new ImageStatusEventArgs(image, imageStatusEventInfo);
				imageStatusEventHandlerDelegate(this, imageStatusArgs);
			}
        }
        #endregion

    }  // end class ImagXpress


    #region SaveOptionsGif class

    /// <summary>
    /// Represents a collection of options for saving a GIF file using overloads of 
    /// the <see cref="ImagXpressSdk.ImageX.SaveGif" /> method.
    /// </summary>
    /// <example>
    /// <code lang="CS">
    /// using System.Drawing.Imaging;
    /// using System.Drawing;
    ///
    /// namespace WinFormsExample
    /// {
    ///     public partial class ExampleForm : Form
    ///     {
    ///         public ExampleForm()
    ///         {
    ///             try
    ///               {
    ///                   InProgressImage = Image.FromFile(@"../../../Sample_Images/24_bit_image_01.bmp");
    ///               }
    ///               catch (System.IO.FileNotFoundException)
    ///               {
    ///                   string message = "Make sure the file 24_bit_image_01.bmp is in the same folder as the ImagXpress .NET DLLs";
    ///                   MessageBox.Show(message, this.Text, MessageBoxButtons.OK);
    ///                   throw;
    ///               }
    ///             }
    ///
    ///         // EnterButton_Click is the function associated with the 
    ///         // Enter button in this example. It is used to execute the
    ///         // code that would not normally run within your program.
    ///         private void EnterButton_Click (object sender, EventArgs e)
    ///         {
    ///             using (ImageX image1 = new ImageX(InProgressImage))
    ///               using (ImageXView imageXView1 = new ImageXView(imagXpress1))
    ///               {
    ///                   imageXView1.AutoSize = true;
    ///                   imageXView1.Location = new Point(35, 100);
    ///                   imageXView1.Name = "imageXView1";
    ///                   imageXView1.Image = image1;
    ///                   imageXView1.Parent = this;
    ///                  
    ///                   // create a new SaveOptionsGif object.
    ///                   // Call SaveGif with the SaveOptionsGif
    ///                   // parameter to create an interlaced .GIF file.  
    ///                   // This type of GIF file will be able to be viewed an area at a time as opposed to a top-to-bottom display
    ///      
    ///                   Drarivan.ImagXpressSdk.SaveOptionsGif gifOptions = new Drarivan.ImagXpressSdk.SaveOptionsGif();
    ///                   gifOptions.Interlaced = true;
    ///                   imageXView1.Image.SaveGif(@"c:\temp\SavedGif.gif", gifOptions);
    ///               }
    ///               PictureBox1.Image = InProgressImage;
    ///         }
    ///      }  // end partial class ExampleForm
    /// }  // end namespace WinFormsExample
    /// </code>
    /// </example>
    public class SaveOptionsGif
	{
		internal SaveOptionsGifData  _data = new SaveOptionsGifData();

        internal Color _transparencyColor;

		/// <summary>
		/// A SaveOptionsGif object that specifies the options to be used.
		/// </summary>
		public SaveOptionsGif()
		{
			InitializeData ();
		}

        private void InitializeData()
        {
            _data.interlaced = false;
            _data.type = GifType.Gif89a;
            _data.transparencyMatch = Drarivan.ImagXpressSdk.TransparencyMatch.None;
            _transparencyColor = Color.Turquoise;
            _data.transparencyColor = ColorTranslator.ToOle(_transparencyColor);
        }

        internal SaveOptionsGifData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Indicates whether the saved GIF is interlaced. 
        /// </summary>
        /// <remarks>
        /// False if the GIF should not be interlaced, true if interlaced.
        /// </remarks>
        public bool Interlaced
		{
			get { return _data.interlaced; }
			set { _data.interlaced = value; }
		}

        /// <summary>
        /// Specifies how transparency is matched in the saved GIF image.
        /// </summary>
        public TransparencyMatch TransparencyMatch
		{
			get { return _data.transparencyMatch; }
			set	{ _data.transparencyMatch = value; }
		}

        /// <summary>
        /// Sets the color that will be used in the saved GIF image to indicate transparency.
        /// </summary>
        public Color TransparencyColor
        {
            get { return _transparencyColor; }
            set
            {
                _transparencyColor = value;
                _data.transparencyColor = ColorTranslator.ToOle(_transparencyColor);
            }
        }

        /// <summary>
        /// Sets the type of GIF to return.
        /// </summary>
        /// <remarks>
        /// Gif89a or Gif87a. By default, Gif89a is chosen.
        /// </remarks>
        public GifType Type
		{
			get
			{
				return _data.type; 
			}
			set
			{
				_data.type = value;
			}
		}

    } // end class SaveOptionsGif
    #endregion 

    #region RotationGestureOccurredEventArgs class
    /// <summary>
    /// Provides data for the <see cref="ImagXpressSdk.ImageXView.RotationGestureOccurred" /> event.
    /// </summary>
    public class RotationGestureOccurredEventArgs : EventArgs
    {
        private double _angle;
        private Point _center = new Point(0, 0);

        /// <summary>
        /// Default constructor. Used for the non-touch .NET declaration. Not used in normal applications.
        /// </summary>
        public RotationGestureOccurredEventArgs()
        {
        }

        /// <summary>
        /// Initializes the event arguments from the touch rotation information.
        /// This is the constructor that should be used with all touch applications.
        /// </summary>
        internal RotationGestureOccurredEventArgs(TouchRotateEventInfo eventInfo)
        {
            _center.X = eventInfo.centerX;
            _center.Y = eventInfo.centerY;
            _angle = eventInfo.fAngle;
        }

        /// <summary>
        /// The pixel location of the center of rotation.
        /// </summary>
        public Point RotationCenterPoint
        {
            get { return _center; }
        }

        /// <summary>
        /// The number of degrees that the image has been rotated since the start of the gesture.
        /// </summary>
        public Double TotalDegreesRotated
        {
            get { return _angle; }
        }
    }
    #endregion

    #region LoadOptionsRaw class

    /// <summary>
    /// Represents a collection of options for loading a a raw (uncompressed, headerless) image file using
    /// the <see cref="ImagXpressSdk.ImageX.FromFile(string,LoadOptionsRaw)" /> method.
    /// </summary> 
    public class LoadOptionsRaw
    {
        internal LoadOptionsRawData _data = new LoadOptionsRawData();

        /// <summary>
        /// Class that acts as a collecton of options for loading
        /// a raw (uncompressed, headerless) image file using the
        /// <see cref="ImageX.FromFile(string,LoadOptionsRaw)" /> method.  
        /// </summary>
        public LoadOptionsRaw()
        {
            InitializeData();
        }

        private void InitializeData()
        {
            _data.width = 0;
            _data.height = 0;
            _data.stride = 0;
            _data.bitsPerPixel = 0;
            _data.bytesPerPixel = 0;
            _data.highBitIndex = 0;

            _data.pixelFormat = 0;
        }

        internal LoadOptionsRawData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Specifies the width of the image in pixels.
        /// </summary>
        public int Width
        {
            get { return _data.width; }
            set
            {
                if (value > 0)
                    _data.width = value;
                else
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "Width: {0}, must be greater than 0.", value);
                    ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);

                }
            }
        }

        /// <summary>
        /// Specifies the height of the image in pixels.
        /// </summary>
        public int Height
        {
            get { return _data.height; }
            set
            {
                if (value > 0)
                    _data.height = value;
                else
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "Height: {0}, must be greater than 0.", value);
                    ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                }
            }
        }

        /// <summary>
        /// Specifies the stride of the image in pixels.
        /// </summary>
        /// <remarks>
        /// Allows you to specify a stride width for raw images loaded using the <see cref="ImageX.FromFile(string,LoadOptionsRaw)" /> method.
        /// </remarks>
        public int Stride
        {
            get { return _data.stride; }
            set
            {
                if (value > 0)
                    _data.stride = value;
               else
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "Stride: {0}, must be greater than 0.", value);
                    ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                }

            }
        }

        /// <summary>
        /// Specifies the number of bits per pixel for the file being loaded.
        /// </summary>
        /// <remarks>
        /// Valid values: 1, 4, 8, 16, 24, 32, or between 8 and 16 if the
        /// <see cref="PixelFormat" /> property is set to <see cref="ImagXpressSdk.ImageXPixelFormat">HighGray</see>.
        /// </remarks>
        public int BitsPerPixel
        {
            get { return _data.bitsPerPixel; }
            set
            {
                switch (value)
                {
                    case 1:
                    case 4:
                    case 8:
                    case 16:
                    case 24:
                    case 32:
                        _data.bitsPerPixel = value;
                        break;
                    default:
                        if (value >= 8 && value <= 16)
                        {
                            _data.bitsPerPixel = value;
                        }
                        else
                        {
                            string message = string.Format(CultureInfo.CurrentUICulture, "BitsPerPixel: {0}, can be 1,4,8,16,24,32 or from 8-16 when PixelFormat is HighGray.", value);
                            ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                            ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Specifies the number of bytes per pixel for the file being loaded.
        /// </summary>
        /// <remarks>
        /// Allows you to specify a number of bytes per pixel for 32 bits-per-pixel images, 
        /// loaded using the <see cref="ImageX.FromFile(string,LoadOptionsRaw)" /> method.
        /// </remarks>
        public int BytesPerPixel
        {
            get { return _data.bytesPerPixel; }
            set
            {
                if (value >= 1 && value <= 4)
                    _data.bytesPerPixel = value;
                else
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "BytesPerPixel: {0}, range is 1 to 4.", value);
                    ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                }
            }
        }

        /// <summary>
        /// Specifies the high-order byte of a 16-bits-per-pixel image.
        /// </summary>
        /// <remarks>
        /// Used to select the high-order byte of a 16-bits-per-pixel image. Valid values are between 0 and 15.
        /// </remarks>
        public int HighBitIndex
        {
            get { return _data.highBitIndex; }
            set
            {
                if (value >= 0 && value <= 15)
                    _data.highBitIndex = value;
                else
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "HighBitIndex: {0}, range is 0 to 15", value);
                    ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                }
            }
        }

        private ImageXPixelFormat _colorFormat;

        private const ImageXPixelFormat ValidColorFormats = ImageXPixelFormat.Gray | ImageXPixelFormat.HighGray | ImageXPixelFormat.Alpha | ImageXPixelFormat.Rgb | ImageXPixelFormat.Rgb555 | ImageXPixelFormat.Rgb565 | ImageXPixelFormat.Argb | ImageXPixelFormat.ColorMapped | ImageXPixelFormat.Cmyk;

        private const ImageXPixelFormat AllPixelFormatValues = ImageXPixelFormat.Dib | ImageXPixelFormat.Raw | ImageXPixelFormat.BigEndian
            | ImageXPixelFormat.TopDown | ImageXPixelFormat.Signed | ImageXPixelFormat.Gray | ImageXPixelFormat.HighGray | ImageXPixelFormat.Alpha
            | ImageXPixelFormat.Rgb | ImageXPixelFormat.Rgb555 | ImageXPixelFormat.Rgb565 | ImageXPixelFormat.Argb | ImageXPixelFormat.ColorMapped
            | ImageXPixelFormat.Cmyk | ImageXPixelFormat.Compressed | ImageXPixelFormat.NonInterleaved | ImageXPixelFormat.NoDibPad;

        /// <summary>
        /// Specifies the color format and style of the file being loaded.
        /// </summary>
        /// <remarks>
        /// Valid values, as specified using the <see cref="ImageXPixelFormat" /> enumeration, are: 
        /// BigEndian, Dib, Gray, HighGray, NoDibPad, NonInterleaved, Rgb555, Rgb565, Raw, and TopDown.
        /// </remarks>
        public ImageXPixelFormat PixelFormat
        {
            get { return _data.pixelFormat; }
            set
            {
                if ((value <= 0) || (value > AllPixelFormatValues))
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0} value is out of the range of possible values.", value);
                    ArgumentException aex = new ArgumentException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                }
                if ((value & ImageXPixelFormat.Dib) == ImageXPixelFormat.Dib && (value & ImageXPixelFormat.Raw) == ImageXPixelFormat.Raw)
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0} can not be both of value Dib and Raw at the same time.", value);
                    ArgumentException aex = new ArgumentException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                }

                _colorFormat = (value & ValidColorFormats);
                if (_colorFormat != ImageXPixelFormat.Gray
                    && _colorFormat != ImageXPixelFormat.ColorMapped
                    && _colorFormat != ImageXPixelFormat.Rgb
                    && _colorFormat != ImageXPixelFormat.Rgb555
                    && _colorFormat != ImageXPixelFormat.Rgb565
                    && _colorFormat != ImageXPixelFormat.Argb
                    && _colorFormat != ImageXPixelFormat.Cmyk
                    && _colorFormat != ImageXPixelFormat.HighGray
                    && _colorFormat != ImageXPixelFormat.Alpha)
                {
                    string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0} must be one of and only one of the following types: Alpha, Argb, Cmyk, ColorMapped, Gray, HighGray, Rgb, Rgb555 or Rgb565", value);
                    ArgumentException aex = new ArgumentException(message);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                }

                _data.pixelFormat = value;
            }
        }


        internal void Validate()
        {
            if ((_colorFormat == ImageXPixelFormat.HighGray && (BitsPerPixel < 8 || BitsPerPixel > 16)) ||
                (_colorFormat != ImageXPixelFormat.HighGray && (BitsPerPixel != 1 && BitsPerPixel != 4 && BitsPerPixel != 8 && BitsPerPixel != 16 && BitsPerPixel != 24 && BitsPerPixel != 32)))
            {
                string message = string.Format(CultureInfo.CurrentUICulture, "BitsPerPixel: {0}, can be 1,4,8,16,24,32 or from 8-16 when PixelFormat is HighGray.", BitsPerPixel);
                ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);

            }
            if (BytesPerPixel < 1 || BytesPerPixel > 4)
            {
                string message = string.Format(CultureInfo.CurrentUICulture, "BytesPerPixel: {0}, range is 1 to 4.", BytesPerPixel);
                ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
            }

            if (Height <= 0)
            {
                string message = string.Format(CultureInfo.CurrentUICulture, "Height: {0}, must be greater than 0.", Height);
                ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
            }

            if (Width <= 0)
            {
                string message = string.Format(CultureInfo.CurrentUICulture, "Width: {0}, must be greater than 0.", Width);
                ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
            }

            int minStride = (Width * BitsPerPixel + 7) / 8;
            if (Stride < minStride)
            {
                string message = string.Format(CultureInfo.CurrentUICulture, "Stride: {0}, must be greater than {1}.", Stride, minStride);
                ArgumentOutOfRangeException aex = new ArgumentOutOfRangeException(message);
                ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
            }

            if ((PixelFormat <= 0) || (PixelFormat > AllPixelFormatValues))
            {
                string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0} value is out of the range of possible values.", PixelFormat);
                ArgumentException aex = new ArgumentException(message);
                ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
            }

            switch (_colorFormat)
            {
                case ImageXPixelFormat.HighGray:
                    if (BitsPerPixel < 8 || BitsPerPixel > 16)
                    {
                        string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: HighGray, BitsPerPixel must be 8 to 16.");
                        ArgumentException aex = new ArgumentException(message);
                        ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                    }
                    break;

                case ImageXPixelFormat.Rgb555:
                case ImageXPixelFormat.Rgb565:
                    if (BitsPerPixel != 16)
                    {
                        string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0}, BitsPerPixel must be 16.", _colorFormat.ToString());
                        ArgumentException aex = new ArgumentException(message);
                        ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                    }
                    break;

                case ImageXPixelFormat.Rgb:
                    if (BitsPerPixel != 24)
                    {
                        string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: Rgb, BitsPerPixel must be 24.");
                        ArgumentException aex = new ArgumentException(message);
                        ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                    }
                    break;

                case ImageXPixelFormat.Gray:
                case ImageXPixelFormat.ColorMapped:
                    if (BitsPerPixel < 1 || BitsPerPixel > 8)
                    {
                        string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0}, BitsPerPixel must be 1 to 8.", _colorFormat.ToString());
                        ArgumentException aex = new ArgumentException(message);
                        ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                    }
                    break;

                case ImageXPixelFormat.Argb:
                case ImageXPixelFormat.Cmyk:
                    if (BitsPerPixel != 32)
                    {
                        string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0}, BitsPerPixel must be 32.", _colorFormat.ToString());
                        ArgumentException aex = new ArgumentException(message);
                        ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                    }
                    break;

                case ImageXPixelFormat.Alpha:
                    if (BitsPerPixel != 8)
                    {
                        string message = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0}, BitsPerPixel must be 8.", _colorFormat.ToString());
                        ArgumentException aex = new ArgumentException(message);
                        ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, aex);
                    }
                    break;

                default:
                    string messageX = string.Format(CultureInfo.CurrentUICulture, "PixelFormat: {0} must be one of and only one of the following types: Alpha, Argb, Cmyk, ColorMapped, Gray, HighGray, Rgb, Rgb555 or Rgb565", _colorFormat);
                    ArgumentException aexX = new ArgumentException(messageX);
                    ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, messageX, aexX);
                    break;
            }
        }
    } // end LoadOptionsRaw class
    #endregion 
	
    #region ZoomGestureOccurredEventArgs class

    /// <summary>
    /// Provides data for the <see cref="ImagXpressSdk.ImageXView.ZoomGestureOccurred" /> event.
    /// </summary>
    public class ZoomGestureOccurredEventArgs : EventArgs
    {
        private double _totalZoomCoefficient;
        private Point _center = new Point(0, 0);

        /// <summary>
        /// Default constructor. Used for the non-touch .NET declaration. Not used in normal applications.
        /// </summary>
        public ZoomGestureOccurredEventArgs()
        {
        }

        /// <summary>
        /// Initializes the event arguments from the touch zoom information.
        /// This is the constructor that should be used with all touch applications.
        /// </summary>
        internal ZoomGestureOccurredEventArgs(TouchZoomEventInfo eventInfo)
        {
            _center.X = eventInfo.centerX;
            _center.Y = eventInfo.centerY;
            _totalZoomCoefficient = eventInfo.fTotalZoomCoefficient;
        }

        /// <summary>
        /// The pixel location of the zoom center.
        /// </summary>
        public Point ZoomCenterPoint
        {
            get { return _center; }
        }

        /// <summary>
        /// The zoom coefficient change since the far point of the gesture was positioned:
        /// 0.5 = zoomed out by 50% (half size) 
        /// 2.0 = zoomed in 200% (double size) 
        /// </summary>
        public Double TotalZoomCoefficient
        {
            get { return _totalZoomCoefficient; }
        }
    }

    #endregion

}  // end namespace Drarivan.ImagXpressSdk
